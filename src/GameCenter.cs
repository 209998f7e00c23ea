/*
 * Keeps a scene-persistent Google Play Games link through the Prime31 plugin: Start hooks handlers
 * for sign-in and score submission, then authenticates. Setting show_leaderboard asks Update to
 * act once while signed in. It submits best_score if that beats the last reported value, or else
 * opens the leaderboard. A successful submit records the score and opens the leaderboard too. text
 * holds a short status code.
 */
using UnityEngine;
using Prime31;

public class GameCenter : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
        Prime31.GPGManager.authenticationSucceededEvent += (str) =>
        {
            GameCenter.text = "A S";
            Debug.Log("player Authenticated Successfully");
        };
		GPGManager.authenticationFailedEvent += (error) => {
           GameCenter.text = "A F "+error;
            Debug.Log("player Failed To Authenticate : "+error);
		};
        
        GPGManager.submitScoreFailedEvent += (leaderboardId, error) => {
           GameCenter.text = "S F";
			Debug.Log("report Score Failed Event: " + error);
		};
        
        GPGManager.submitScoreSucceededEvent += (leaderboardId, scoreReport) => {
            GameCenter.text = "S S";
			Debug.Log("report Score Finished Event ");
            // Stores best_score as reported, so the next request only resubmits after a new best.
            PlayerPrefs.SetInt("last_leader_score", PlayerPrefs.GetInt("best_score"));
            PlayGameServices.showLeaderboards();
		};
       
        PlayGameServices.authenticate();
        

        GameCenter.show_leaderboard = false;
        GameCenter.text = "none";
        if (!PlayerPrefs.HasKey("last_leader_score"))
            PlayerPrefs.SetInt("last_leader_score", 0);
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
          if(GameCenter.show_leaderboard && PlayGameServices.isSignedIn())
        {

            if (PlayerPrefs.GetInt("best_score") > PlayerPrefs.GetInt("last_leader_score"))
            {
                PlayGameServices.submitScore("YOUR_LEADERBOARD_ID",PlayerPrefs.GetInt("best_score"),string.Empty);

               
            }
            else
            {
                PlayGameServices.showLeaderboards();
            }

            // Cleared in both branches, so one request triggers one submit or one leaderboard
            // display.
            GameCenter.show_leaderboard = false;
        }


	}

         public static bool show_leaderboard;
         public static string text;
}
