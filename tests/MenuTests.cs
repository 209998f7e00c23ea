/*
 * Checks the splash screen, the main menu and the bike-selection screen. Each test drives the game
 * through Play's text commands ("wait", "click", "key") and then checks the last frame's draws,
 * saved PlayerPrefs, console log lines and the loaded level. Prefs set at the top of a test are
 * already saved when the menu loads at about 5 s, so the test can check which values the menu
 * keeps and which it seeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Splash_sets_up_the_services_and_the_menu_loads_after_5_s ()
	{
		Assert.Contains ("texture splash", Drawn ());
		Assert.Equal (1, Logged ("Facebook initialized"));
		// 4.9 s keeps level 0 and 5.1 s shows level 1, so the switch to the menu falls inside that
		// 0.2 s window.
		Run ("wait 4.9");
		Assert.Equal (0, Application.loadedLevel);
		Run ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.DoesNotContain ("texture splash", Drawn ());
		Assert.Contains ("button play", Drawn ());
	}

	[Fact]
	public void Menu_seeds_only_absent_keys_and_a_saved_mute_holds ()
	{
		PlayerPrefs.SetInt ("best_score", 321);
		PlayerPrefs.SetInt ("sound_enabled", 0);
		Run ("wait 6");
		string[] keys = { "bike2_status", "bike3_status", "best_score", "total_coins", "missiles_1", "missiles_2", "missiles_3", "sound_enabled" };
		// Absent keys get the menu's defaults: bikes 2 and 3 locked at 0, coins 0, and missile
		// counts 10, 25 and 50. The preset best of 321 and mute of 0 survive.
		Assert.Equal (new [] { 0, 0, 321, 0, 10, 25, 50, 0 }, keys.Select (Pref));
		Assert.Equal (0f, Find ("Mainmenu").GetComponent<AudioSource> ().volume);
		Assert.Contains ("button sound_off", Drawn ());
	}

	[Fact]
	public void Speaker_button_flips_the_volume_and_the_saved_setting ()
	{
		// Starting from the seeded default, one click mutes, setting volume 0 and the key to 0.
		// The second click must restore both to 1.
		Run ("wait 6", Sound);
		AudioSource audio = Find ("Mainmenu").GetComponent<AudioSource> ();
		Assert.Equal ((0f, 0), (audio.volume, Pref ("sound_enabled")));
		Assert.Contains ("button sound_off", Drawn ());
		Run (Sound);
		Assert.Equal ((1f, 1), (audio.volume, Pref ("sound_enabled")));
		Assert.Contains ("button sound_on", Drawn ());
	}

	[Fact]
	public void Store_buttons_open_their_addresses ()
	{
		Run ("wait 6", MoreGames, Rate);
		Assert.Equal (1, Logged ("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000"));
		Assert.Equal (1, Logged ("OpenURL https://play.google.com/store/apps/details?id=com.example.moto.racings"));
	}

	[Fact]
	public void Exit_screen_opens_by_button_or_escape_and_yes_quits ()
	{
		// The exit screen opens both by its button and by escape. No returns to the menu
		// background, and only Yes sets quit.
		Run ("wait 6", Exit);
		Assert.Contains ("texture exit_bg", Drawn ());
		Run (No);
		Assert.Contains ("texture background", Drawn ());
		Run ("key escape");
		Assert.Contains ("texture exit_bg", Drawn ());
		Assert.False (Engine.quit);
		Run (Yes);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Bike_screen_shows_scores_and_moves_between_three_bikes ()
	{
		PlayerPrefs.SetInt ("best_score", 77);
		PlayerPrefs.SetInt ("total_coins", 123);
		// The labels show best 77, coins 123 and bike 1's default of 10 missiles. Bike 1 is first,
		// so no previous arrow is drawn.
		Run ("wait 6", PlayButton);
		foreach (string draw in new [] { "texture level_bg", "label 77", "label 123", "label 10", "texture bike1" })
			Assert.Contains (draw, Drawn ());
		Assert.DoesNotContain ("button previous", Drawn ());
		// Two Next clicks reach bike 3, the last one. It shows its unlock button because its
		// seeded status is 0.
		Run (Next, Next);
		Assert.Contains ("button unlock_bike3", Drawn ());
		Assert.DoesNotContain ("button next", Drawn ());
		Run (Previous);
		Assert.Contains ("button unlock_bike2", Drawn ());
		Run (Back);
		Assert.Contains ("texture background", Drawn ());
		// Escape from the bike screen also goes back to the menu.
		Run (PlayButton, "key escape");
		Assert.Contains ("texture background", Drawn ());
	}

	[Fact]
	public void Missile_pack_takes_coins_and_too_few_coins_change_nothing ()
	{
		PlayerPrefs.SetInt ("total_coins", 600);
		// A pack costs 500 coins and adds 10 missiles, so 600 becomes 100 and 10 becomes 20. The
		// second Buy, with only 100 coins, leaves both values as they were.
		Run ("wait 6", PlayButton, Buy);
		Assert.Equal ((100, 20), (Pref ("total_coins"), Pref ("missiles_1")));
		Assert.Contains ("label 10 missiles unlocked successfully", Drawn ());
		Run (Buy);
		Assert.Equal ((100, 20), (Pref ("total_coins"), Pref ("missiles_1")));
		Assert.Contains ("label Not enough coins to unlock missiles", Drawn ());
		Run ("wait 3");
		Assert.DoesNotContain ("label Not enough coins to unlock missiles", Drawn ());
	}

	[Fact]
	public void Locked_bike_is_its_unlock_button_without_play_or_buy ()
	{
		PlayerPrefs.SetInt ("total_coins", 5750);
		// Unlocking bike 2 costs 5000, so 5750 becomes 750. Its pack then costs the remaining 750
		// and takes missiles_2 from 25 to 50, which leaves no coins for bike 3.
		Run ("wait 6", PlayButton, Next);
		Assert.Contains ("button unlock_bike2", Drawn ());
		Assert.DoesNotContain ("button play", Drawn ());
		Assert.DoesNotContain ("button buy_missiles2", Drawn ());
		Run (Unlock);
		Assert.Equal ((1, 750), (Pref ("bike2_status"), Pref ("total_coins")));
		Assert.Contains ("label Bike unlocked successfully", Drawn ());
		Assert.Contains ("texture bike2_unlock", Drawn ());
		Run (Buy);
		Assert.Equal ((0, 50), (Pref ("total_coins"), Pref ("missiles_2")));
		Run (Next, Unlock);
		Assert.Equal (0, Pref ("bike3_status"));
		Assert.Contains ("label Not enough coins to unlock this bike", Drawn ());
	}

	[Fact]
	public void Play_stores_the_bike_draws_loading_and_loads_the_race ()
	{
		PlayerPrefs.SetInt ("bike2_status", 1);
		Run ("wait 6", PlayButton, Next);
		// Sets the click at PlayBike's point and advances exactly one frame by hand. The draws
		// checked are then those of the frame that handles the click, which are only the loading
		// texture.
		Engine.click = new Vector2 (720, 390);
		Engine.Frame ();
		Assert.Equal (new [] { "texture loading_bg" }, Drawn ());
		// The second bike is saved as 1.
		Assert.Equal (1, Pref ("bike_no"));
		Assert.Equal (2, Application.loadedLevel);
		Run ("wait 0.1");
		Assert.NotNull (Find ("Player"));
	}
}
