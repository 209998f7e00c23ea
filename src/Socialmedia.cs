/*
 * Sets up the Facebook and Twitter plugins, subscribes this object's handlers to their events,
 * draws a splash texture, and loads scene 1 after five seconds. The object survives scene loads,
 * so its handlers still run when Mainmenu triggers logins or shares. Mainmenu clears show_splash
 * when it starts, which ends the splash. A successful Facebook share adds 100 coins. Each Twitter
 * login adds 50 and posts a status.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class Socialmedia: MonoBehaviour
{
	public Texture2D splash;
	public static bool show_splash;

		// Use this for initialization
		void Start ()
		{

				
				FacebookAndroid.init (true);
				FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
				FacebookManager.loginFailedEvent += loginFailedEvent;
				FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
				FacebookManager.shareDialogFailedEvent+=shareDialogFailedEvent;

				TwitterManager.twitterInitializedEvent += twitterInitializedEvent;
				TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET","twitterplugin");
				TwitterManager.loginSucceededEvent +=loginSucceeded;
				TwitterManager.loginFailedEvent += loginFailed;

				

				show_splash = true;

				// Without this, the object and its event subscriptions would be destroyed when
				// scene 1 loads.
				DontDestroyOnLoad(this.gameObject);

				// load_nextlevel is called by its string name, so renaming it stops the scene
				// change.
				Invoke("load_nextlevel",5.0f);
		
		}

		void load_nextlevel()
		{
				Application.LoadLevel (1);
		}

		void OnGUI()
		{
				if (show_splash) {
						GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), splash);
				}
		}

		/// <summary>
		/// Opening a session leads straight to the share dialog, so a login started from the menu
		/// ends in a share.
		/// </summary>
		void sessionOpenedEvent()
		{
				Debug.Log("Successfully logged in to Facebook");
				Dictionary<string,object> args = new Dictionary<string,object>();
				args.Add("contentURL","https://play.google.com/store/apps/details?id=com.example.moto.racings");
				args.Add("title","Dare to beat my scores in Daddy Moto....");
				args.Add("imageURL","http://studio.example/images/RacingMoto_Icon_512-300x300.png");
		args.Add("description","Play the Daddy Moto Racing game & beat my scores....");
				FacebookAndroid.showFacebookShareDialog(args);
		}

		void loginFailedEvent( P31Error error )
		{
				Debug.Log("Facebook login failed: " + error );
		}

		void shareDialogSucceededEvent(string postId)
		{
				// Each successful share adds 100 coins.
				PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") + 100);
				Debug.Log("shareDialogSucceededEvent: " + postId );
		}

		void shareDialogFailedEvent( P31Error error )
		{
				Debug.Log("shareDialogFailedEvent: " + error );
		}

		public static void postontwitter()
		{
		TwitterAndroid.postStatusUpdate("Ride crazy bike..." + System.Environment.NewLine + "https://play.google.com/store/apps/details?id=com.example.moto.racings");
		}

		void twitterInitializedEvent()
		{
				Debug.Log("twitter Initialized Event");
		}

		void loginSucceeded( string username )
		{
				Debug.Log("Successfully logged in to Twitter: " + username);
				// Each successful login adds 50 coins and then posts the status update.
				PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") + 50);
				postontwitter();
		}

		void loginFailed( string error )
		{
				Debug.Log("Twitter login failed: " + error);
		}

}
