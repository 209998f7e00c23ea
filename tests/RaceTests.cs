/*
 * Runs full races, using Race to go from the splash through the bike screen into level 2, and
 * checks the in-race rules. It reads object positions, GameGUI's static fields, Mybike's state,
 * PlayerPrefs and the draws. "hold"/"release" drive the boost, "tilt" steers, Fire touches the
 * screen, and "hit A B" reports a collision between two named objects. Player and Vehicles search
 * Engine.objects again on every call, so they see objects spawned, destroyed or reloaded since the
 * last look.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	static Transform Player {
		get { return Find ("Player").transform; }
	}

	/// <summary>
	/// Any object with a Traffic_AI component counts as traffic, so the array also covers clones
	/// spawned after the race began.
	/// </summary>
	static GameObject[] Vehicles ()
	{
		return Engine.objects.Where (o => o.GetComponent<Traffic_AI> () != null).ToArray ();
	}

	[Fact]
	public void Score_rises_a_frame_and_the_HUD_draws_fuel_score_coins_missiles ()
	{
		Race ();
		int score = GameGUI.score;
		// Over one second at normal speed the score rises by 50.
		Run ("wait 1");
		Assert.Equal (score + 50, GameGUI.score);
		// Uses the raw draws because this check pins the fuel bar's rect, which Drawn strips off.
		Assert.Contains ("texture fuel_full (336, 7.2, 160, 48)", Engine.draws);
		foreach (string draw in new [] { "label " + GameGUI.score, "label 0", "label 10", "button pause", "button fire", "button boost" })
			Assert.Contains (draw, Drawn ());
	}

	[Fact]
	public void Boost_drains_fuel_until_empty_and_refills_come_every_15_s_unless_boosting ()
	{
		Race ();
		Mybike bike = Find ("Player").GetComponent<Mybike> ();
		// Holding boosts the bike to speed 80 with the boost clip, and one second then covers 80
		// units of z.
		Run ("hold");
		Assert.Equal ((80f, "boost_sound"), (bike.speed, bike.audio.clip.name));
		float z = Player.position.z;
		Run ("wait 1");
		Assert.Equal (80f, Player.position.z - z, 1);
		// Bike 3 ends the same one-second boost at about 0.197, against about 0.192 here, so bike
		// 1 drains faster.
		Assert.InRange (GameGUI.fuel_val, 0.1915f, 0.1925f);
		Run ("release");
		Assert.Equal ((40f, "normal_sound"), (bike.speed, bike.audio.clip.name));
		// Another 26 s of boosting empties the fuel. With no fuel, a new hold keeps speed 40 and
		// is_boost false.
		Run ("hold", "wait 26");
		Assert.True (GameGUI.fuel_val <= 0);
		Run ("hold");
		Assert.Equal ((40f, false), (bike.speed, Mybike.is_boost));
		Assert.Equal (3, Logged ("sound normal_sound plays"));
		// After 15 s without boosting, about 0.05 of fuel has come back.
		Run ("wait 15");
		Assert.InRange (GameGUI.fuel_val, 0.049f, 0.05f);
	}

	[Fact]
	public void Bike_3_cruises_at_48_drains_0_003_and_carries_50_missiles ()
	{
		PlayerPrefs.SetInt ("bike3_status", 1);
		PlayerPrefs.SetInt ("missiles_3", 60);
		// The race starts with 50 missiles even though 60 are saved. One shot leaves the label at
		// 49 and the saved count at 59.
		Race (Next, Next);
		Run ("hold", "wait 1", "release");
		Assert.InRange (GameGUI.fuel_val, 0.1968f, 0.1972f);
		Assert.Equal (48f, Find ("Player").GetComponent<Mybike> ().speed);
		Run (Fire);
		Assert.Equal (59, Pref ("missiles_3"));
		Assert.Contains ("label 49", Drawn ());
	}

	[Fact]
	public void Tilt_steers_and_turns_the_bike_and_the_camera_follows ()
	{
		Race ();
		// A tilt of 0.5 adds 20 units of x per second while z still gains 40. It yaws the bike 5
		// degrees, rolls it -20 degrees, and turns the back wheel 100 degrees per second.
		Run ("tilt 0.5");
		Vector3 at = Player.position;
		float wheel = Find ("backwheel").transform.eulerAngles.x;
		Run ("wait 1");
		Assert.Equal (20f, Player.position.x - at.x, 1);
		Assert.Equal (40f, Player.position.z - at.z, 1);
		Assert.Equal ((5f, -20f), (Player.eulerAngles.y, Player.eulerAngles.z));
		Assert.Equal (100f, Find ("backwheel").transform.eulerAngles.x - wheel, 1);
		// A tilt of 0.01 stops the sideways drift. The camera stays 10 units behind the player on
		// the ground plane, at height 5.
		Run ("tilt 0.01", "wait 1");
		Vector3 cam = Find ("Main Camera").transform.position;
		Assert.Equal (at.x + 20, Player.position.x, 1);
		Assert.Equal (10f, Vector3.Distance (new Vector3 (cam.x, 0, cam.z), new Vector3 (Player.position.x, 0, Player.position.z)), 1);
		Assert.Equal ((5f, true), (cam.y, cam.z < Player.position.z));
	}

	[Fact]
	public void Missiles_fly_hit_traffic_and_stop_when_none_are_left ()
	{
		PlayerPrefs.SetInt ("missiles_1", 1);
		Race ();
		// Firing the only missile saves 0 and hides the fire button. The bullet flies 110 units a
		// second and is gone within 4 s, and a second Fire spawns nothing.
		Run (Fire);
		Assert.Equal (0, Pref ("missiles_1"));
		Assert.Contains ("label 0", Drawn ());
		Assert.DoesNotContain ("button fire", Drawn ());
		float z = Find ("bullet(Clone)").transform.position.z;
		Run ("wait 1");
		Assert.Equal (110f, Find ("bullet(Clone)").transform.position.z - z, 1);
		Run ("wait 3");
		Assert.Null (Find ("bullet(Clone)"));
		Run (Fire);
		Assert.Null (Find ("bullet(Clone)"));
		// The hit removes both the bus and the bullet and leaves a fire effect, which is gone
		// within 8 s.
		Run ("key z", "hit bullet(Clone) bus(Clone)");
		Assert.Null (Find ("bus(Clone)"));
		Assert.Null (Find ("bullet(Clone)"));
		Assert.NotNull (Find ("fire(Clone)"));
		Run ("wait 8");
		Assert.Null (Find ("fire(Clone)"));
	}

	[Fact]
	public void Coins_add_2_5_or_10_and_hide ()
	{
		Race ();
		// Blue, green and red add 2, 5 and 10, making 17. The red coin is deactivated, not
		// destroyed.
		Run ("hit Player coin_blue", "hit Player coin_green", "hit Player coin_red");
		Assert.Equal (17, GameGUI.coin_count);
		Assert.False (Find ("coin_red").activeInHierarchy);
		Assert.Contains ("label 17", Drawn ());
	}

	[Fact]
	public void Traffic_end_halts_cars_and_end_point_loops_the_road ()
	{
		Race ();
		// The red coin is hidden, traffic spawns during the 2 s, and the tilts shift the player's
		// x. Hitting traffic_end then freezes the cars and stops spawning for the next 2 s.
		Run ("hit Player coin_red", "wait 2", "tilt 0.1", "tilt 0", "hit Player traffic_end");
		GameObject[] cars = Vehicles ();
		float z = cars [0].transform.position.z;
		Run ("wait 2");
		Assert.Equal ((cars.Length, z), (Vehicles ().Length, cars [0].transform.position.z));
		float x = Player.position.x;
		// end_point puts z back near 0, keeps x and reactivates the coins. After that, traffic
		// spawns again and moves 20 units a second.
		Run ("hit Player end_point");
		Assert.InRange (Player.position.z, 0f, 1f);
		Assert.Equal (x, Player.position.x, 1);
		Assert.True (Find ("coin_red").activeInHierarchy);
		z = cars [0].transform.position.z;
		Run ("wait 1");
		Assert.Equal (cars.Length + 2, Vehicles ().Length);
		Assert.Equal (z + 20, cars [0].transform.position.z, 1);
	}

	[Fact]
	public void Traffic_comes_every_second_in_the_lanes_ahead_and_the_destroyer_removes_it ()
	{
		Race ();
		// The first vehicle appears between 0.9 s and 1.1 s. Its x is one of the three lane
		// positions, and lane1 sits 200 units ahead of the player.
		Run ("wait 0.9");
		Assert.Empty (Vehicles ());
		Run ("wait 0.2");
		Transform bus = Vehicles ().Single ().transform;
		Assert.Contains (bus.position.x, new [] { 1130f, 1136f, 1142f });
		Assert.Equal (Find ("lane1").transform.position.z, Player.position.z + 200, 1);
		// Both the spawned bus and the scene's truck move 20 units of z per second. A destroyer
		// hit removes only the bus.
		float z = bus.position.z, truck = Find ("truck").transform.position.z;
		Run ("wait 1");
		Assert.Equal (20f, bus.position.z - z, 1);
		Assert.Equal (20f, Find ("truck").transform.position.z - truck, 1);
		Assert.Equal (2, Vehicles ().Length);
		Run ("hit destroyer bus(Clone)");
		Assert.Single (Vehicles ());
	}

	[Fact]
	public void Car_that_drew_move_1_turns_with_its_indicator_after_its_trigger_for_3_s ()
	{
		Race ();
		// After 2.1 s a car has spawned. The left trigger sets its move and Switch both to 1.
		Run ("wait 2.1", "hit Player left_trigger");
		Traffic_AI ai = Find ("car(Clone)").GetComponent<Traffic_AI> ();
		Transform car = ai.transform;
		Assert.Equal ((1, 1), (ai.move, ai.Switch));
		bool blinked = false;
		// 500 steps of 0.02 s make 10 s, and the loop records whether the left indicator was
		// active at any step.
		for (int i = 0; i < 500; i++) {
			Run ("wait 0.02");
			blinked |= ai.left_ind.activeInHierarchy;
		}
		// It steers left until it leaves the road's x range, then runs straight on.
		Assert.True (blinked);
		Assert.InRange (car.position.x, 1126.5f, 1127f);
		float x = car.position.x, z = car.position.z;
		Run ("wait 1");
		Assert.Equal (x, car.position.x);
		Assert.Equal (z + 20, car.position.z, 1);
	}

	[Fact]
	public void Crash_banks_the_coins_stops_time_and_saves_a_higher_best ()
	{
		PlayerPrefs.SetInt ("total_coins", 40);
		Race ();
		// The 40 saved coins plus the red coin's 10 are banked as 50. The crash also sets time
		// scale to 0 and mutes the player's audio.
		Run ("wait 1", "hit Player coin_red", "hit Player side");
		int score = GameGUI.score;
		Assert.Equal ((50, 0f, 0f), (Pref ("total_coins"), Time.timeScale, Find ("Player").GetComponent<AudioSource> ().volume));
		foreach (string draw in new [] { "texture gameover_bg", "label 50", "label " + score, "label 10" })
			Assert.Contains (draw, Drawn ());
		Assert.Equal (score, Pref ("best_score"));
		// After a restart, the second crash comes at once with a lower score, so the saved best
		// stays.
		Run (Restart, "hit Player side");
		Assert.Equal (score, Pref ("best_score"));
	}

	[Fact]
	public void Continue_costs_2000_and_keeps_the_score_restart_and_menu_do_not ()
	{
		PlayerPrefs.SetInt ("total_coins", 2000);
		Race ();
		Run ("wait 1", "hit Player side");
		int score = GameGUI.score;
		// Continue takes all 2000 coins, reloads level 2 at normal time and keeps the score within
		// 2 of its crash value. A second Continue with 0 coins only shows the message.
		Run (Continue);
		Assert.Equal ((0, 2, 1f), (Pref ("total_coins"), Application.loadedLevel, Time.timeScale));
		Assert.InRange (GameGUI.score, score, score + 2);
		Run ("hit Player side", Continue);
		Assert.Contains ("label Not enough coins", Drawn ());
		Assert.True (GameGUI.is_Over);
		// Restart resets the score to near 0, and Menu loads level 1.
		Run (Restart);
		Assert.InRange (GameGUI.score, 0, 2);
		Run ("hit Player side", Menu);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Pause_by_button_or_escape_stops_time_until_resume ()
	{
		PlayerPrefs.SetInt ("is_cont", 1);
		PlayerPrefs.SetInt ("cont_score", 500);
		Race ();
		Run (Pause);
		int score = GameGUI.score;
		Assert.Equal (0f, Time.timeScale);
		foreach (string draw in new [] { "texture pause_bg", "label " + score, "label 0" })
			Assert.Contains (draw, Drawn ());
		// While paused, a second of waiting leaves the score unchanged.
		Run ("wait 1");
		Assert.Equal (score, GameGUI.score);
		Run (Resume, "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (GameGUI.score > score);
		Run ("key escape");
		Assert.Contains ("texture pause_bg", Drawn ());
		// The paused Restart reloads level 2 with the player near z 0 and the score near 0.
		Run (PausedRestart);
		Assert.Equal ((2, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.InRange (Player.position.z, 0f, 2f);
		Assert.InRange (GameGUI.score, 0, 2);
		// is_cont is set to 1 again so the last check shows that leaving to the menu from pause
		// clears it to 0.
		PlayerPrefs.SetInt ("is_cont", 1);
		Run (Pause, PausedMenu);
		Assert.Equal ((1, 0), (Application.loadedLevel, Pref ("is_cont")));
	}
}
