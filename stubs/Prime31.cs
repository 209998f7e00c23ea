// Stand-in for Prime31's Android plug-ins (Play Games sign-in and leaderboards, Facebook, Twitter):
// only the members that the scripts call. No service is reached: each call does its part here,
// writes a line where a player would see something, and raises its event at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public static class GPGManager
	{
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
		public static Action<string, string> submitScoreFailedEvent;
		public static Action<string, long> submitScoreSucceededEvent;
	}

	public static class PlayGameServices
	{
		internal static bool signedIn;
		internal static Dictionary<string, long> best = new Dictionary<string, long> ();

		/// <summary>
		/// Signs in with no sign-in screen and never raises authenticationFailedEvent, where the
		/// real call shows Google's sign-in and can fail.
		/// </summary>
		public static void authenticate ()
		{
			signedIn = true;
			GPGManager.authenticationSucceededEvent?.Invoke ("player");
		}

		public static bool isSignedIn ()
		{
			return signedIn;
		}

		/// <summary>Keeps the best score for each leaderboard.</summary>
		public static void submitScore (string leaderboardId, long score, string metadata)
		{
			Debug.Log ("score submitted to " + leaderboardId + ": " + score);
			best [leaderboardId] = Math.Max (score, best.GetValueOrDefault (leaderboardId));
			GPGManager.submitScoreSucceededEvent?.Invoke (leaderboardId, score);
		}

		public static void showLeaderboards ()
		{
			Debug.Log ("leaderboards shown");
			foreach (KeyValuePair<string, long> board in best)
				Debug.Log ("leaderboard " + board.Key + ": " + board.Value);
		}
	}

	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<P31Error> loginFailedEvent;
		public static Action<string> shareDialogSucceededEvent;
		public static Action<P31Error> shareDialogFailedEvent;
	}

	public static class FacebookAndroid
	{
		internal static bool session;
		static int posts;

		public static void init (bool printDebugLogs)
		{
			Debug.Log ("Facebook initialized");
		}

		public static bool isSessionValid ()
		{
			return session;
		}

		public static void loginWithReadPermissions (string[] permissions)
		{
			session = true;
			FacebookManager.sessionOpenedEvent?.Invoke ();
		}

		public static void showFacebookShareDialog (Dictionary<string, object> parameters)
		{
			Debug.Log ("Facebook share: " + string.Join (", ", parameters.Select (p => p.Key + "=" + p.Value)));
			FacebookManager.shareDialogSucceededEvent?.Invoke ("post" + ++posts);
		}
	}

	public static class TwitterManager
	{
		public static Action twitterInitializedEvent;
		public static Action<string> loginSucceededEvent;
		public static Action<string> loginFailedEvent;
	}

	public static class TwitterAndroid
	{
		/// <summary>
		/// The consumer key, secret and URL scheme are ignored here, while Prime31's plug-in needs
		/// them to reach Twitter.
		/// </summary>
		public static void init (string consumerKey, string consumerSecret, string urlScheme)
		{
			TwitterManager.twitterInitializedEvent?.Invoke ();
		}

		/// <summary>
		/// Always succeeds as player and never raises loginFailedEvent, where the real dialog can
		/// fail or be cancelled.
		/// </summary>
		public static void showLoginDialog (bool useExternalBrowser)
		{
			TwitterManager.loginSucceededEvent?.Invoke ("player");
		}

		public static void postStatusUpdate (string status)
		{
			Debug.Log ("Twitter status: " + status);
		}
	}

	/// <summary>Not Prime31's: the example clears the stand-ins' sessions and handlers with the engine.</summary>
	public static class StandIns
	{
		public static void Reset ()
		{
			GPGManager.authenticationSucceededEvent = null;
			GPGManager.authenticationFailedEvent = null;
			GPGManager.submitScoreFailedEvent = null;
			GPGManager.submitScoreSucceededEvent = null;
			FacebookManager.sessionOpenedEvent = null;
			FacebookManager.loginFailedEvent = null;
			FacebookManager.shareDialogSucceededEvent = null;
			FacebookManager.shareDialogFailedEvent = null;
			TwitterManager.twitterInitializedEvent = null;
			TwitterManager.loginSucceededEvent = null;
			TwitterManager.loginFailedEvent = null;
			PlayGameServices.signedIn = false;
			PlayGameServices.best.Clear ();
			FacebookAndroid.session = false;
		}
	}
}
