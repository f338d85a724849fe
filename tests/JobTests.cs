/*
 * Feeds command lines to Program.Run and checks the status line it returns, mostly through its
 * shown= list, plus the Console text captured in log. The constructor clears PlayerPrefs, resets
 * timeScale and the static Navdestination catch count, redirects Console and rebuilds the menu
 * through Program.Start, so every test begins in scene 0 with fresh prefs. Level() reaches the
 * level the way a player would, and Run returns the status of its last command only. The later
 * tests set fields or prefs by hand to reach branches the plain commands do not.
 */
using System;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Prefs, time, the catch count and the scene are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of shared/jobs.md through the example's scenes and commands, then the branches they rest on.
public class JobTests
{
	/// <summary>
	/// Collects everything written to Console: Debug.Log output such as the Heyzap stub's lines,
	/// and the example's "is not shown" messages.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// The catch count is static and would otherwise carry over from an earlier test.
		Navdestination.count = 0;
		Console.SetOut(log);
		// Rebuilds the menu; the objects of an earlier test are destroyed, and the prefs were just
		// cleared.
		Program.Start();
	}

	/// <summary>
	/// Runs each line in turn; earlier statuses are dropped and only the last one is returned.
	/// </summary>
	static string Run(params string[] lines) => lines.Aggregate("", (_, line) => Program.Run(line));
	/// <summary>
	/// Play loads the level at the end of its frame; the wait then gives the level's scripts their
	/// Start and first Update.
	/// </summary>
	static string Level() => Run("tap Yes", "tap Play", "wait 0.1");
	/// <summary>
	/// Unlike Program.Find, this throws when no object has the name.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
	/// <summary>
	/// The text after "shown=", split at commas; always-active objects such as Panel in the menu
	/// stay in it.
	/// </summary>
	static string[] Shown(string status) => status.Split(' ').First(p => p.StartsWith("shown=")).Substring(6).Split(',');

	[Fact]
	public void Consent_yes_skips_the_panel_on_later_launches_and_no_shows_it_again()
	{
		Assert.Equal(new[] { "ConsentPanel", "Panel" }, Shown(Run("wait 0.1")));
		string status = Run("tap Yes");
		Assert.Equal(new[] { "MainMenu", "Panel" }, Shown(status));
		Assert.Contains("LoadPanel:1", status);
		Assert.Contains("GDPR consent True", log.ToString());
		// A second Start stands for a later launch: the prefs kept from tap Yes hide the consent
		// panel.
		Program.Start();
		Assert.Equal(new[] { "MainMenu", "Panel" }, Shown(Run("wait 0.1")));

		PlayerPrefs.DeleteAll();
		Program.Start();
		Assert.Contains("LoadPanel:2", Run("tap No"));
		Assert.Contains("GDPR consent False", log.ToString());
		Program.Start();
		Assert.Equal(new[] { "ConsentPanel", "Panel" }, Shown(Run("wait 0.1")));
	}

	[Fact]
	public void Panel_start_leaves_the_scene_alone_when_unset_and_shows_the_panel_for_2()
	{
		// ConsentPanel is hidden before the first frame, so only PanelScript's Start can show it
		// again: with LoadPanel 0 it stays hidden, with 2 it is back.
		foreach ((int loadPanel, string shown) in new[] { (0, "Panel"), (2, "ConsentPanel,Panel") })
		{
			PlayerPrefs.SetInt("LoadPanel", loadPanel);
			Program.Start();
			Find("ConsentPanel").SetActive(false);
			Assert.Contains("shown=" + shown + " ", Run("wait 0.1"));
		}
	}

	[Fact]
	public void Camera_rail_waits_for_UpArrow_and_pauses_at_the_info_point()
	{
		Assert.Contains("gui=Welcome to this customized input example", Run("wait 0.1"));
		Assert.Contains("gui= ", Run("key UpArrow", "wait 1", "key UpArrow"));
		Assert.Contains("gui=First waypoint", Run("wait 1"));
		float stop = Find("Camera").transform.position.z;
		// Contact needs a distance under 0.5 + 1 = 1.5, so it starts past z=8.5; the camera moves
		// 0.5 a frame, so it stops near z=9.
		Assert.InRange(stop, 8.5f, 9.5f);
		Run("wait 1");
		// Pause(0) set no timed resume, so the camera stays put.
		Assert.Equal(stop, Find("Camera").transform.position.z);
	}

	[Fact]
	public void Day_text_shows_Day1_then_hides_after_two_seconds()
	{
		Assert.Contains("DayText", Shown(Level()));
		string status = Run("wait 1.8");
		Assert.Contains(" day=Day1 ", status);
		Assert.Contains("DayText", Shown(status));
		Assert.DoesNotContain("DayText", Shown(Run("wait 0.2")));
	}

	[Fact]
	public void Lights_take_turns_every_two_seconds_from_two_seconds_on()
	{
		Level();
		// While paused, scaled time stands still, so held comes 0.1 + 1.6 = 1.7 s of game time
		// after first and must match it; the next 0.3 s crosses the following turn.
		string[] before = Shown(Run("wait 1.8")), first = Shown(Run("wait 0.3")), held = Shown(Run("wait 0.1", "tap Pause", "wait 1", "tap Resume", "wait 1.6")), next = Shown(Run("wait 0.3"));
		Assert.Contains("Light0", before);
		Assert.Contains("Light1", before);
		Assert.NotEqual(first.Contains("Light0"), first.Contains("Light1"));
		Assert.Equal(first.Contains("Light0"), held.Contains("Light0"));
		Assert.Equal(first.Contains("Light0"), next.Contains("Light1"));
	}

	[Fact]
	public void Key_button_shows_in_its_zone_and_taking_the_key_opens_the_escape_zone()
	{
		Level();
		// Contact needs the player within 1.5 of a zone's centre. At x=8 it is 2 from the key
		// zone, so the exit hides the button. Before the key is taken, the escape zone at x=12 is
		// inactive.
		Assert.Contains("Keybtn", Shown(Run("walk 6 0")));
		Assert.DoesNotContain("Keybtn", Shown(Run("walk 8 0")));
		Assert.DoesNotContain("Doorbtn", Shown(Run("walk 12 0")));
		string[] shown = Shown(Run("walk 6 0", "tap Keybtn"));
		Assert.DoesNotContain("Key", shown);
		Assert.DoesNotContain("Keybtn", shown);
		Assert.False(Find("KeyZone").activeSelf);
		Assert.True(Find("EscapeZone").activeSelf);
	}

	[Fact]
	public void Door_button_shows_in_the_escape_zone_and_opens_the_door()
	{
		Level();
		Assert.Contains("Doorbtn", Shown(Run("walk 6 0", "tap Keybtn", "walk 12 0")));
		string status = Run("tap Doorbtn");
		Assert.Contains("door=open", status);
		Assert.DoesNotContain("Doorbtn", Shown(status));
		Assert.False(Find("EscapeZone").activeSelf);
	}

	[Fact]
	public void Battery_pickups_count_also_in_a_reloaded_level()
	{
		Level();
		Assert.Contains("Batterybtn1", Shown(Run("walk -4 0")));
		string status = Run("tap Batterybtn1");
		Assert.Contains("batteries=1", status);
		Assert.DoesNotContain("Batterybtn1", Shown(status));
		Assert.False(Find("Battery1").activeSelf);
		// The trap at (6, -8) leads to the lose screen, whose Restart reloads the level; Battery2
		// at x=-8 then counts 1 in the new level's manager.
		Run("walk 6 -8", "wait 0.5", "tap Restart", "wait 0.1");
		Assert.Contains("batteries=1", Run("walk -8 0", "tap Batterybtn2"));
	}

	[Fact]
	public void Win_zone_loads_the_menu_with_an_incentivized_ad()
	{
		Level();
		// The win zone at x=16 loads scene 0 at the end of that frame; the destroyed player then
		// ends the walk.
		Assert.StartsWith("scene=0 ", Run("walk 16 0"));
		Assert.Contains("incentivized ad shown", log.ToString());
	}

	[Fact]
	public void Noise_starts_the_vase_and_the_chase()
	{
		Level();
		string status = Run("walk 0 -8");
		Assert.True(Find("Vase").GetComponent<Animator>().enabled);
		Assert.True(Find("Vase").GetComponent<AudioSource>().enabled);
		Assert.Contains("anim=Zombie Running speed=10 chase=on patrol=off", status);
	}

	[Fact]
	public void Enemy_chases_once_when_it_sees_the_player_ahead_or_the_alarm_goes()
	{
		Level();
		Assert.Contains("chase=off patrol=on", Run("walk 0 10", "wait 0.5"));
		Assert.Contains("anim=Zombie Running speed=10 chase=on patrol=off", Run("walk 0 12"));
		// A speed set by hand is still there on the next frame, so the chase sets the speed once,
		// not every frame.
		Find("Enemy").GetComponent<NavMeshAgent>().speed = 3;
		Assert.Contains("speed=3", Run("wait 0.1"));

		Program.Start();
		Level();
		// The alarm zone at (-8, -8) calls Attack: the chase starts, but the speed stays 2.
		Assert.Contains("speed=2 chase=on patrol=off", Run("walk -8 -8"));
	}

	[Fact]
	public void Catch_attacks_counts_a_loss_and_reloads_the_level()
	{
		Level();
		string status = Run("walk 0 10", "walk 0 12", "wait 0.3");
		Assert.Contains("anim=Zombie Attack", status);
		Assert.Contains("lose:3", status);
		Assert.False(Find("Enemy").GetComponent<NavMeshAgent>().enabled);
		Assert.DoesNotContain("Blood", Shown(Run("wait 0.9")));
		string[] shown = Shown(Run("wait 0.1"));
		Assert.Contains("Blood", shown);
		Assert.Contains("Death", shown);
		Assert.Contains("Blood", Shown(Run("wait 0.4")));
		// The reloaded level has a fresh enemy at its first waypoint with no animation state.
		Assert.Contains("enemy=-12,12 anim= speed=2 chase=off", Run("wait 0.1"));
		Assert.Contains("day=Day2", Run("wait 0.1"));
		Assert.Equal(1, Navdestination.count);
		Assert.DoesNotContain("interstitial", log.ToString());
	}

	[Fact]
	public void Second_catch_shows_an_interstitial_and_restarts_the_count()
	{
		// A count of 1 stands for an earlier catch.
		Navdestination.count = 1;
		Level();
		Run("walk 0 10", "walk 0 12", "wait 0.3");
		Assert.Contains("interstitial ad shown", log.ToString());
		Assert.Equal(0, Navdestination.count);
	}

	[Fact]
	public void Trap_shows_blood_then_the_lose_screen_and_freezes_time()
	{
		Level();
		Assert.Contains("Blood", Shown(Run("walk 6 -8", "wait 0.1")));
		string status = Run("wait 0.1");
		Assert.StartsWith("scene=1 timeScale=0 ", status);
		// Intersect keeps the order of shown; by now Blood has gone.
		Assert.Equal(new[] { "LoseScreen", "Death" }, Shown(status).Intersect(new[] { "Blood", "LoseScreen", "Death" }));
	}

	[Fact]
	public void Pause_shows_an_interstitial_and_freezes_time_until_resume()
	{
		Level();
		string status = Run("tap Pause");
		Assert.StartsWith("scene=1 timeScale=0 ", status);
		Assert.Contains("PauseScreen", Shown(status));
		Assert.Contains("interstitial ad shown", log.ToString());
		status = Run("tap Resume");
		Assert.StartsWith("scene=1 timeScale=1 ", status);
		Assert.DoesNotContain("PauseScreen", Shown(status));
	}

	[Fact]
	public void Lose_screen_goes_home_or_restarts_at_normal_speed()
	{
		Level();
		string status = Run("walk 6 -8", "wait 0.5", "tap Home");
		Assert.StartsWith("scene=0 timeScale=1 ", status);
		Assert.Contains("notsave:2", status);
		Assert.Contains("incentivized ad shown", log.ToString());
		Assert.StartsWith("scene=1 timeScale=1 ", Run("wait 0.1", "tap Play", "wait 0.1", "walk 6 -8", "wait 0.5", "tap Restart"));
	}

	[Fact]
	public void Home_keeps_notsave_3_where_it_was_5_or_3_and_stores_2_otherwise()
	{
		Level();
		GamePlay game = Find("GameManager").GetComponent<GamePlay>();
		// Each pair gives the notsave value before Homebn(0) and the value it leaves.
		foreach ((int was, int stored) in new[] { (5, 3), (3, 3), (4, 2) })
		{
			PlayerPrefs.SetInt("notsave", was);
			game.Homebn(0);
			Assert.Equal(stored, PlayerPrefs.GetInt("notsave"));
		}
	}

	[Fact]
	public void Mine_stops_the_enemy_near_it_and_pushes_it_and_the_crate()
	{
		Level();
		string status = Run("walk -8 8");
		Assert.Contains("patrol=off", status);
		Assert.DoesNotContain("velocity=0,0,0", status);
		Assert.False(Find("Enemy").GetComponent<NavMeshAgent>().enabled);
		Assert.False(Find("Enemy").GetComponent<Collider>().isTrigger);
		Assert.NotEqual(0, Find("Crate").GetComponent<Rigidbody>().velocity.magnitude);
	}

	[Fact]
	public void Mine_with_onTrigger_or_onCollision_off_does_not_fire()
	{
		Level();
		GameObject mine = Find("Mine");
		// With onTrigger off, entering and leaving the trigger mine does nothing. Once the mine is
		// solid and onCollision is off, the player's contact raises OnCollisionEnter, which does
		// nothing either.
		mine.GetComponent<EventCollisionTrigger>().onTrigger = false;
		Run("walk -8 8", "walk -8 4");
		mine.GetComponent<EventCollisionTrigger>().onCollision = false;
		mine.GetComponent<Collider>().isTrigger = false;
		Run("walk -8 8");
		Assert.Equal(0, Find("Crate").GetComponent<Rigidbody>().velocity.magnitude);
	}

	[Fact]
	public void Leaving_a_zone_hides_the_button_it_showed()
	{
		Level();
		Run("walk 6 0", "tap Keybtn");
		// Each zone's x and the button it shows; x + 2 puts the player 2 from the centre, past the
		// 1.5 contact distance.
		foreach ((int x, string button) in new[] { (12, "Doorbtn"), (-4, "Batterybtn1"), (-8, "Batterybtn2"), (-12, "Batterybtn3"), (-16, "Batterybtn4") })
		{
			Assert.Contains(button, Shown(Run($"walk {x} 0")));
			Assert.DoesNotContain(button, Shown(Run($"walk {x + 2} 0")));
		}
	}
}
