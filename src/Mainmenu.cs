/*
 * Runs the main menu as a small screen state machine drawn each frame in OnGUI. Four flags select
 * the screen, and the first true one in the order loading, menu, level, exit wins. Start seeds
 * missing PlayerPrefs defaults, shows the banner ad unless no_ads is set, and applies the saved
 * mute. Update maps Escape to the same screen changes as the back buttons. The level screen pages
 * through bikes 1 to 3, spends total_coins on bikes or missiles, and stores the chosen bike as
 * bike_no before loading scene 2. showpopup and hide drive a timed message drawn on top of any
 * screen.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class Mainmenu : MonoBehaviour
{
		public Texture2D background;
		public Texture2D level_bg;
		public Texture2D exit_bg;
		public Texture2D loading_bg;
		public Texture2D bike1;
		public Texture2D bike2_unlock;
		public Texture2D bike3_unlock;
		public Texture2D score_tex;
		public Texture2D coin_tex;
		public Texture2D missile_tex;
		public Texture2D bike_info1;
		public Texture2D bike_info2;
		public Texture2D bike_info3;
		/// <summary>
		/// Each screen change sets one flag and clears the one it leaves, so at most one of menu,
		/// level and exit is true at a time.
		/// </summary>
		private bool is_menu;
		private bool is_level;
		private bool is_exit;
		private bool is_loading;
		/// <summary>
		/// The bike on the level screen, kept between 1 and 3 by the arrow buttons. The value saved
		/// as bike_no is this minus one.
		/// </summary>
		private int shown_bike;
		public GUISkin myskin;
		public Texture bg;
		/// <summary>
		/// Popup state: show turns the message on, text holds it, and style draws it.
		/// </summary>
		private bool show;
		private GUIStyle style;
		private String text;

		// Use this for initialization
		void Start ()
		{

				is_menu = true;
				is_level = false;
				is_exit = false;
				is_loading = false;
				shown_bike = 1;
				style = new GUIStyle ();
				// The popup font scales with screen width. For example, 1280 px gives (int)38.4 =
				// 38.
				style.fontSize = (int)(Screen.width * 0.03f);
				style.normal.textColor = Color.white;
				style.wordWrap = true;
				show = false;
		
		
				// Each key is written only when it is absent, so saved progress survives restarts.
				// The first run gets sound on, bikes 2 and 3 locked, zero score and coins, and
				// starting missiles of 10, 25 and 50.
				if (!PlayerPrefs.HasKey ("sound_enabled")) {
					PlayerPrefs.SetInt ("sound_enabled", 1);
				}
		
				if (!PlayerPrefs.HasKey ("bike2_status")) {
					PlayerPrefs.SetInt ("bike2_status", 0);
				}
		
				if (!PlayerPrefs.HasKey ("bike3_status")) {
					PlayerPrefs.SetInt ("bike3_status", 0);
				}

				if (!PlayerPrefs.HasKey ("best_score")) {
					PlayerPrefs.SetInt ("best_score", 0);
				}

				if (!PlayerPrefs.HasKey ("total_coins")) {
					PlayerPrefs.SetInt ("total_coins", 0);
				}
		
				if (!PlayerPrefs.HasKey ("missiles_1")) {
					PlayerPrefs.SetInt ("missiles_1", 10);
				}
		
				if (!PlayerPrefs.HasKey ("missiles_2")) {
					PlayerPrefs.SetInt ("missiles_2", 25);
				}
		
				if (!PlayerPrefs.HasKey ("missiles_3")) {
					PlayerPrefs.SetInt ("missiles_3", 50);
				}

				// no_ads is never seeded, so GetInt returns 0 for a missing key and the banner is
				// shown.
				if (PlayerPrefs.GetInt("no_ads")==0) {
						MoodyGoogleAdmobScript.bannerView.Show ();
				}

				// Applies the saved mute to this object's AudioSource before any menu interaction.
				if (PlayerPrefs.GetInt("sound_enabled") == 0) {
						audio.volume = 0.0f;
				}

				// The splash object from Socialmedia survives scene loads. Clearing its flag here
				// stops it drawing the splash over the menu.
				Socialmedia.show_splash = false;
		
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Escape moves menu to exit and level to menu. It does nothing on the exit or
				// loading screens.
				if (Input.GetKeyDown("escape"))
				{
						if(is_menu)
						{
							is_exit = true;
							is_menu= false;
						}
						else if(is_level)
						{
							is_level = false;
							is_menu = true;
						}
				}

		}

		/// <summary>
		/// Called only through Invoke by its string name, so renaming it breaks the popup timeout.
		/// </summary>
		private void hide()
		{
				show = false;
		}
		
		/// <summary>
		/// Shows text until hide runs after time seconds. Every call in this class uses 3 seconds.
		/// </summary>
		public void showpopup(string text,float time)
		{
				this.text = text;
				show = true;
				Invoke("hide", time);
		}

		void OnGUI ()
		{
				// The skin must be set on every OnGUI call, because the customStyles indices below
				// refer to it.
				GUI.skin = myskin;
				if (is_loading) {

						GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), loading_bg);
			
				}
		
				else if (is_menu) {
						// Positions are screen fractions. Round buttons take both sides from
						// Screen.height so they stay square at any aspect ratio.
						GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), background);
						// The play button opens the bike selection screen.
						if (GUI.Button (new Rect (Screen.width * 0.015f, Screen.height * 0.38f, Screen.height * 0.22f, Screen.height * 0.22f), string.Empty, myskin.customStyles [1])) {
								is_level = true;
								is_menu = false;
						}
			
						if (GUI.Button (new Rect (Screen.width * 0.06f, Screen.height * 0.19f, Screen.height * 0.17f, Screen.height * 0.17f), string.Empty, myskin.customStyles [2])) {
								// Opens a store page through the system URL handler.
								Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
						}

						if (GUI.Button (new Rect (Screen.width * 0.06f, Screen.height * 0.62f, Screen.height * 0.17f, Screen.height * 0.17f), string.Empty, myskin.customStyles [3])) {
								Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.moto.racings");
						}
			
						// Opens the quit confirmation screen instead of quitting at once.
						if (GUI.Button (new Rect (Screen.width * 0.12f, Screen.height * 0.79f, Screen.height * 0.13f, Screen.height * 0.13f), string.Empty, myskin.customStyles [4])) {
								is_exit = true;
								is_menu = false;
						}
			
						// The leaderboard flag is set in both branches. When no one is signed in,
						// authentication is started first.
						if (GUI.Button (new Rect (Screen.width * 0.12f, Screen.height * 0.06f, Screen.height * 0.13f, Screen.height * 0.13f), string.Empty, myskin.customStyles [5])) {
								if (PlayGameServices.isSignedIn ()) {
										GameCenter.show_leaderboard = true;
								} else {
										PlayGameServices.authenticate ();
										GameCenter.show_leaderboard = true;
								}
						}
			
						// With a valid session, the share dialog opens at once. Otherwise a login
						// with read permissions is requested, and Socialmedia.sessionOpenedEvent
						// opens the same dialog once the session opens.
						if (GUI.Button (new Rect (Screen.width * 0.87f, Screen.height * 0.04f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty, myskin.customStyles [6])) {
								if (FacebookAndroid.isSessionValid ()) {
										Dictionary<string,object> args = new Dictionary<string,object> ();
										args.Add ("contentURL", "https://play.google.com/store/apps/details?id=com.example.moto.racings");
										args.Add ("title", "Dare to beat my scores in Daddy Moto....");
										args.Add ("imageURL", "http://studio.example/images/RacingMoto_Icon_512-300x300.png");
										args.Add ("description", "Play the Daddy Moto Racing game & beat my scores....");
										FacebookAndroid.showFacebookShareDialog (args);
								} else {
										FacebookAndroid.loginWithReadPermissions (new string[] {
						"email",
						"user_birthday",
						"user_friends"
												});
								}
						}
			
						// A successful login is handled in Socialmedia.loginSucceeded, which
						// awards coins and posts a status.
						if (GUI.Button (new Rect (Screen.width * 0.87f, Screen.height * 0.13f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty, myskin.customStyles [7])) {
								TwitterAndroid.showLoginDialog (false);
						}
			
						// Only the button matching the current setting is drawn. A click flips
						// both the volume and the saved flag. A stored value other than 0 or 1
						// shows no toggle.
						if (PlayerPrefs.GetInt("sound_enabled") == 1) {
								if (GUI.Button (new Rect (Screen.width * 0.91f, Screen.height * 0.7f, Screen.width * 0.07f, Screen.width * 0.07f), string.Empty, myskin.customStyles [8])) {
										audio.volume = 0f;
					PlayerPrefs.SetInt ("sound_enabled", 0);
								}
						} else if (PlayerPrefs.GetInt("sound_enabled") == 0) {
								if (GUI.Button (new Rect (Screen.width * 0.91f, Screen.height * 0.7f, Screen.width * 0.07f, Screen.width * 0.07f), string.Empty, myskin.customStyles [9])) {
										audio.volume = 1f;
					PlayerPrefs.SetInt ("sound_enabled", 1);
								}
						}
			
				}
		
				else if (is_level) {
						// Header with the best score and the saved coin total, read fresh from
						// PlayerPrefs each frame.
						GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), level_bg);
						GUI.DrawTexture (new Rect (Screen.width * 0.02f, Screen.height * 0.03f, Screen.width * 0.03f, Screen.width * 0.03f), score_tex);
						GUI.Label (new Rect (Screen.width * 0.06f, Screen.height * 0.04f, Screen.width * 1, Screen.height * 1), "" + PlayerPrefs.GetInt ("best_score"), myskin.customStyles [0]);
						GUI.DrawTexture (new Rect (Screen.width * 0.02f, Screen.height * 0.1f, Screen.width * 0.03f, Screen.width * 0.03f), coin_tex);
						GUI.Label (new Rect (Screen.width * 0.06f, Screen.height * 0.11f, Screen.width * 1, Screen.height * 1), "" + PlayerPrefs.GetInt ("total_coins"), myskin.customStyles [0]);

			
						// An unlocked bike shows its missile count, picture, info and a
						// buy-missiles button. A locked bike turns its picture area into the
						// unlock button.
						if (shown_bike == 1) {
								GUI.DrawTexture (new Rect (Screen.width * 0.01f, Screen.height * 0.18f, Screen.width * 0.03f, Screen.width * 0.03f), missile_tex);
								GUI.Label (new Rect (Screen.width * 0.05f, Screen.height * 0.19f, Screen.width * 1, Screen.height * 1), "" + PlayerPrefs.GetInt ("missiles_1"), myskin.customStyles [0]);
								GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.27f, Screen.height * 0.48f), bike1);
								GUI.DrawTexture (new Rect (Screen.width * 0.46f, Screen.height * 0.132f, Screen.width * 0.3f, Screen.height * 0.4f), bike_info1);
				
								if (GUI.Button (new Rect (Screen.width * 0.44f, Screen.height * 0.76f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, myskin.customStyles [27])) {
										// Bike 1 missiles cost 500 coins for 10. For example, 620
										// coins leave 120 and add 10 missiles. With 480, only the
										// failure popup appears.
										if (PlayerPrefs.GetInt ("total_coins") >= 500) {
												PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") - 500);
												PlayerPrefs.SetInt ("missiles_1", PlayerPrefs.GetInt ("missiles_1") + 10);
												showpopup("10 missiles unlocked successfully",3.0f);
										} else {
												showpopup("Not enough coins to unlock missiles",3.0f);
										}
								}
			
						} else if (shown_bike == 2) {
								// bike2_status is 1 once bought, and only then does this branch
								// draw the missile count and purchase button.
								if (PlayerPrefs.GetInt ("bike2_status") == 1) {
										GUI.DrawTexture (new Rect (Screen.width * 0.01f, Screen.height * 0.18f, Screen.width * 0.03f, Screen.width * 0.03f), missile_tex);
										GUI.Label (new Rect (Screen.width * 0.05f, Screen.height * 0.19f, Screen.width * 1, Screen.height * 1), "" + PlayerPrefs.GetInt ("missiles_2"), myskin.customStyles [0]);

										GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.27f, Screen.height * 0.48f), bike2_unlock);
										GUI.DrawTexture (new Rect (Screen.width * 0.46f, Screen.height * 0.132f, Screen.width * 0.3f, Screen.height * 0.4f), bike_info2);
					
										if (GUI.Button (new Rect (Screen.width * 0.44f, Screen.height * 0.76f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, myskin.customStyles [28])) {
												// Bike 2 missiles cost 750 coins for 25.
												if (PlayerPrefs.GetInt ("total_coins") >= 750) {
														PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") - 750);
														PlayerPrefs.SetInt ("missiles_2", PlayerPrefs.GetInt ("missiles_2") + 25);
														showpopup("25 missiles unlocked successfully",3.0f);
												} else {
														showpopup("Not enough coins to unlock missiles",3.0f);
												}
										}
								} else {
										// The locked bike's picture area is the unlock button.
										// With 5000 coins a click leaves 0 and sets bike2_status
										// to 1, so the next frame draws the unlocked branch.
										if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.27f, Screen.height * 0.48f), string.Empty, myskin.customStyles [13])) {
												if (PlayerPrefs.GetInt ("total_coins") >= 5000) {
														PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") - 5000);
														PlayerPrefs.SetInt ("bike2_status", 1);
														showpopup("Bike unlocked successfully",3.0f);
												} else {
														showpopup("Not enough coins to unlock this bike",3.0f);
												}
										}
										GUI.DrawTexture (new Rect (Screen.width * 0.46f, Screen.height * 0.132f, Screen.width * 0.3f, Screen.height * 0.4f), bike_info2);
								}
				
						} else if (shown_bike == 3) {
								// Bike 3 follows the same unlocked and locked split as bike 2.
								if (PlayerPrefs.GetInt ("bike3_status") == 1) {
										GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.27f, Screen.height * 0.48f), bike3_unlock);
										GUI.DrawTexture (new Rect (Screen.width * 0.46f, Screen.height * 0.132f, Screen.width * 0.3f, Screen.height * 0.4f), bike_info3);
					
										GUI.DrawTexture (new Rect (Screen.width * 0.01f, Screen.height * 0.18f, Screen.width * 0.03f, Screen.width * 0.03f), missile_tex);
										GUI.Label (new Rect (Screen.width * 0.05f, Screen.height * 0.19f, Screen.width * 1, Screen.height * 1), "" + PlayerPrefs.GetInt ("missiles_3"), myskin.customStyles [0]);
										if (GUI.Button (new Rect (Screen.width * 0.44f, Screen.height * 0.76f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, myskin.customStyles [23])) {

												// Bike 3 missiles cost 1000 coins for 50.
												if (PlayerPrefs.GetInt ("total_coins") >= 1000) {
														PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") - 1000);
														PlayerPrefs.SetInt ("missiles_3", PlayerPrefs.GetInt ("missiles_3") + 50);
														showpopup("50 missiles unlocked successfully",3.0f);
												} else {
														showpopup("Not enough coins to unlock missiles",3.0f);
												}
										}
								} else {
										if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.27f, Screen.height * 0.48f), string.Empty, myskin.customStyles [14])) {
												// Unlocking bike 3 costs 8000 coins.
												if (PlayerPrefs.GetInt ("total_coins") >= 8000) {
														PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") - 8000);
														PlayerPrefs.SetInt ("bike3_status", 1);
														showpopup("Bike unlocked successfully",3.0f);
												} else {
														showpopup("Not enough coins to unlock this bike",3.0f);
												}
										}
										GUI.DrawTexture (new Rect (Screen.width * 0.46f, Screen.height * 0.132f, Screen.width * 0.3f, Screen.height * 0.4f), bike_info3);
								}
						}
			
						// The arrows appear only where a next or previous bike exists, keeping
						// shown_bike within 1 to 3.
						if (shown_bike < 3) {
								// Next bike. For example, from 2 it shows bike 3, and the arrow
								// then disappears.
								if (GUI.Button (new Rect (Screen.width * 0.67f, Screen.height * 0.49f, Screen.width * 0.07f, Screen.width * 0.07f), string.Empty, myskin.customStyles [10])) {
										shown_bike = shown_bike + 1;
								}
						}
			
						if (shown_bike > 1) {
								if (GUI.Button (new Rect (Screen.width * 0.48f, Screen.height * 0.49f, Screen.width * 0.07f, Screen.width * 0.07f), string.Empty, myskin.customStyles [11])) {
										shown_bike = shown_bike - 1;
								}
						}
			
						// Back to the main menu, the same as Escape on this screen.
						if (GUI.Button (new Rect (Screen.width * 0.04f, Screen.height * 0.75f, Screen.width * 0.09f, Screen.width * 0.09f), string.Empty, myskin.customStyles [12])) {
								is_level = false;
								is_menu = true;
						}
			

						// The start button appears only for a playable bike: bike 1 always, bikes
						// 2 and 3 once their status is 1.
						if (shown_bike == 1 || (shown_bike == 2 && PlayerPrefs.GetInt ("bike2_status") == 1) || (shown_bike == 3 && PlayerPrefs.GetInt ("bike3_status") == 1)) {
				
								if (GUI.Button (new Rect (Screen.width * 0.86f, Screen.height * 0.75f, Screen.width * 0.09f, Screen.width * 0.09f), string.Empty, myskin.customStyles [1])) {
					// Stored 0-based, so bike 3 saves 2, which Mybike.speed_down maps to its top
					// cruise speed of 48.
					PlayerPrefs.SetInt("bike_no", shown_bike-1);
					// Hides the banner that Start showed, under the same no_ads check, before the
					// scene changes.
					if (PlayerPrefs.GetInt("no_ads")==0) {
						MoodyGoogleAdmobScript.bannerView.Hide ();
					}
										// After the load request, the flags switch to the loading
										// screen so no menu buttons are drawn before the scene
										// changes.
										Application.LoadLevel (2);
										is_loading = true;
										is_level = false;
										print ("done");
								}			
						}
			
				} else if (is_exit) {
						GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), exit_bg);
			
						// The first button quits the application.
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, myskin.customStyles [21])) {
								Application.Quit ();
						}
			
						// The second button returns to the main menu.
						if (GUI.Button (new Rect (Screen.width * 0.5f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, myskin.customStyles [22])) {
								is_exit = false;
								is_menu = true;
						}
				}

				// Drawn after the screen chain, so the popup sits on top of whichever screen is
				// showing.
				if (show) {

						GUI.DrawTexture (new Rect (Screen.width * 0.13f, Screen.height * 0.78f, Screen.width * 0.73f, Screen.height * 0.12f),bg);
						GUI.Label (new Rect (Screen.width * 0.30f, Screen.height * 0.805f, Screen.width * 0.72f, Screen.height * 0.12f), text,style);
				}
			
		}
}
