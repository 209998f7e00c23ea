/*
 * Checks the menu's links to outside services through the log lines they write and the coins they
 * award. Each test runs against a fresh game with its own captured log.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
	[Fact]
	public void Leaderboard_submits_a_new_best_once_then_only_shows_the_boards ()
	{
		PlayerPrefs.SetInt ("best_score", 500);
		// The best of 500 is submitted once and saved as last_leader_score. The second click finds
		// it already submitted and only shows the boards.
		Run ("wait 6", Leaderboard);
		Assert.Equal (1, Logged ("score submitted to YOUR_LEADERBOARD_ID: 500"));
		Assert.Equal (500, Pref ("last_leader_score"));
		Run (Leaderboard);
		Assert.Equal (1, Logged ("score submitted to YOUR_LEADERBOARD_ID: 500"));
		Assert.Equal (2, Logged ("leaderboard YOUR_LEADERBOARD_ID: 500"));
	}

	[Fact]
	public void Facebook_logs_in_and_shares_then_shares_at_once_100_coins_each ()
	{
		// The first click logs in and shares, and the second shares at once. Each adds 100 coins.
		Run ("wait 6", Facebook);
		Assert.Equal (100, Pref ("total_coins"));
		Run (Facebook);
		Assert.Equal (200, Pref ("total_coins"));
	}

	[Fact]
	public void Twitter_is_set_up_at_the_splash_and_a_login_adds_50_coins_and_posts ()
	{
		// The Twitter setup line is already logged from the constructor, before any wait.
		Assert.Equal (1, Logged ("twitter Initialized Event"));
		Run ("wait 6", Twitter);
		Assert.Equal (50, Pref ("total_coins"));
		Assert.Contains ("Twitter status: Ride crazy bike...", log.ToString ());
	}

	[Fact]
	public void Banner_shows_on_the_menu_and_hides_on_play_and_each_race_shows_one_interstitial ()
	{
		// The banner shows once on the menu and hides once on play. Each crash shows one
		// interstitial, so two races give two.
		Run ("wait 6");
		Assert.Equal (1, Logged ("banner ad shown"));
		Run (PlayButton, PlayBike);
		Assert.Equal (1, Logged ("banner ad hidden"));
		Run ("hit Player side", "wait 1");
		Assert.Equal (1, Logged ("interstitial ad shown"));
		Run (Restart, "hit Player side");
		Assert.Equal (2, Logged ("interstitial ad shown"));
	}
}
