/*
 * Each test plays the example in a fresh process through Game.play and checks that expected pieces
 * of output come in order; the last Level test instead drives Example.start and Example.command in
 * this process and reads positions directly. Only load, wait and key run frames, so a show right
 * after a click sees just what the click did. At 0.02 s a frame, wait 0.1 is 5 frames and wait 3
 * is 150. Without a prefs argument each run starts from an empty PlayerPrefs file, so only level1
 * is open.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game played through the example's scenes: levels, the revive and the menu, with their rules.
public class Level
{
	[Fact]
	public void starts_with_the_chosen_car_tilt_steering_and_the_timer_after_the_intro ()
	{
		// The first part needs the ad line directly after the scene line; the cars sit at the
		// checkpoint's (0, 1, 0), and after 2.55 s in all the timer reads 0:59.
		string o = Game.play ("load Level1; wait 0.1; show; get Car1 useAccelerometerForSteer; wait 2.45; show");
		Game.in_order (o, "scene: Level1\nads showing: none", "gameplay_dialogue on", "pause_dialogue off", "complete_dialogue off",
			"failed_dialogue off", "Car1 on (0.00, 1.00, 0.00)", "Car2 off", "timer_text on (0.00, 0.00, 0.00) text \"\"",
			"useAccelerometerForSteer True", "text \"0:59\"");
	}

	[Fact]
	public void escape_pauses_and_resumes ()
	{
		// The timer still reads 0:59 after two paused seconds and 0:58 only after a second of
		// play, so the countdown holds while paused.
		string o = Game.play ("load Level1; wait 3; key Escape; wait 2; show; key Escape; wait 1; show");
		Game.in_order (o, "gameplay_dialogue off", "pause_dialogue on", "text \"0:59\"", "gameplay_dialogue on", "pause_dialogue off", "text \"0:58\"");
	}

	[Fact]
	public void pause_and_resume_buttons_show_and_hide_the_ads ()
	{
		string o = Game.play ("load Level1; wait 3; click Game_Manager onPauseClick; wait 2; show; click Game_Manager onResumeClick; wait 1; show");
		Game.in_order (o, "ads showing: banner, native large", "pause_dialogue on", "text \"0:59\"", "ads showing: none", "pause_dialogue off", "text \"0:58\"");
	}

	[Fact]
	public void restart_puts_the_car_and_the_timer_back ()
	{
		// One frame after the restart the car is back at y 1 and the timer shows "1:0", with
		// unpadded seconds.
		string o = Game.play ("load Level1; wait 5; click Game_Manager onRestartClick; wait 0.02; show");
		Game.in_order (o, "Car1 on (0.00, 1.00, 0.00)", "text \"1:0\"");
	}

	[Fact]
	public void menu_loads_after_three_seconds_and_next_at_once ()
	{
		// The marker printed at 2.9 s comes before "scene: menu", so the menu loads later than
		// that, while onNextClick loads it within one frame.
		string o = Game.play ("load Level1; wait 1; click Game_Manager onMenuClick; show; wait 2.9; get Game_Manager name; wait 0.2;"
			+ "load Level2; click Game_Manager onNextClick; wait 0.02");
		Game.in_order (o, "loading_panel on", "Game_Manager name", "scene: menu", "scene: Level2", "scene: menu");
	}

	[Fact]
	public void the_finish_completes_the_level_in_slow_motion_then_the_ad_scene_and_the_next_level ()
	{
		// The marker 4.52 s after the finish still precedes the ad scene, and Level2 follows it
		// within the next 0.6 s.
		string o = Game.play ("load Level1; wait 3; touch finish_line; wait 0.02; show; get data_utility level2; get data_utility total_cash;"
			+ "wait 4.5; get Game_Manager name; wait 0.6");
		Game.in_order (o, "complete_dialogue on", "level2 1", "total_cash 5000", "Game_Manager name", "scene: AdScene", "scene: Level2");
	}

	[Fact]
	public void the_last_level_rewards_30000_and_loads_itself_again ()
	{
		string o = Game.play ("load Level6; wait 3; touch finish_line; wait 0.1; get data_utility level7; get data_utility total_cash; wait 5.2");
		Game.in_order (o, "level7 1", "total_cash 30000", "scene: AdScene", "scene: Level6");
	}

	[Fact]
	public void the_level_fails_when_the_timer_runs_out_and_comes_again ()
	{
		string o = Game.play ("load Level1; wait 62.6; show; wait 0.2");
		Game.in_order (o, "failed_dialogue on", "scene: AdScene", "scene: Level1");
	}

	[Fact]
	public void the_timer_counts_down_and_raises_the_pitch_for_the_last_40_seconds ()
	{
		// The newline after "pitch 1" keeps it from matching "pitch 1.5"; the pitch is 1.5 once
		// the text reaches 0:40 and 1 again 40.55 s later.
		string o = Game.play ("load Level1; wait 21; get MainCamera pitch; show; wait 1; get MainCamera pitch; show; wait 40.55; get MainCamera pitch");
		Game.in_order (o, "pitch 1\n", "text \"0:41\"", "pitch 1.5", "text \"0:40\"", "pitch 1\n");
	}

	[Fact]
	public void switch_control_cycles_three_modes ()
	{
		// Each show reflects its switch alone: sprites cycle wheel, buttons, tilt, and button_bg
		// is on only in the buttons mode.
		string o = Game.play ("load Level1; wait 0.2; click Game_Manager switch_control; show; get Car1 steeringWheelControl;"
			+ "click Game_Manager switch_control; show; get Car1 useAccelerometerForSteer; click Game_Manager switch_control; show");
		Game.in_order (o, "sprite wheel", "button_bg off", "steeringWheelControl True", "sprite buttons", "button_bg on",
			"useAccelerometerForSteer False", "sprite tilt", "button_bg off");
	}

	[Fact]
	public void switch_camera_makes_the_next_view_active ()
	{
		string o = Game.play ("load Level1; wait 0.2; click Game_Manager switch_Camera; show; click Game_Manager switch_Camera; show");
		Game.in_order (o, "Car1_camera1 off", "Car1_camera2 on", "Car1_camera1 on", "Car1_camera2 off");
	}

	[Fact]
	public void share_opens_the_url ()
	{
		Assert.Contains ("open url:", Game.play ("load Level1; click Game_Manager fbShare"));
	}

	[Fact]
	public void the_boost_particles_go_on_and_off ()
	{
		string o = Game.play ("load Level1; wait 0.2; click Car1 boost_enable true; show; click Car1 boost_enable false; show");
		Game.in_order (o, "Car1_boost on", "Car1_boost off");
	}

	[Fact]
	public void the_upcoming_environment_appears_when_the_car_enters ()
	{
		string o = Game.play ("load Level1; wait 0.2; show; touch environment_activator; show");
		Game.in_order (o, "upcoming_objects off", "upcoming_objects on");
	}

	[Fact]
	public void a_touched_prop_falls_and_is_put_back_with_the_car ()
	{
		// From y 2 the velocity grows by 9.81 × 0.02 = 0.1962 each frame and y drops by velocity ×
		// 0.02, so 25 frames drop 0.003924 × 325 = 1.28, to 0.72; the respawn puts the prop back
		// at 2.00.
		string o = Game.play ("load Level1; wait 0.2; touch rigid_prop; wait 0.5; show; click Game_Manager respawn_vehicle; show");
		Game.in_order (o, "rigid_prop on (0.00, 0.72, 0.00)", "rigid_prop on (0.00, 2.00, 0.00)");
	}

	[Fact]
	public void rotate_spins_bobs_and_glides_once_a_caller_sets_it ()
	{
		// PlayerPrefs reads its file once, so the path is set before start; no command writes
		// fields, so move_once_ is set directly. wait 1 runs 50 frames.
		PlayerPrefs.path = Path.GetTempFileName ();
		Example.start ();
		Example.command (new [] { "load", "Level1" });
		GameObject.Find ("move_once").GetComponent<rotate_> ().move_once_ = true;
		Example.command (new [] { "wait", "1" });
		Assert.InRange (GameObject.Find ("rotate").transform.rotation.eulerAngles.y, 90, 95);
		Assert.InRange (GameObject.Find ("move").transform.position.y, 1, 1.5);
		Assert.InRange (GameObject.Find ("move_once").transform.position.y, 2.5, 3);
	}
}

public class Revive
{
	[Fact]
	public void the_respawn_dialogue_drains_then_fails_the_level ()
	{
		// The fill is 0.85 one second after the dialogue opens; by 6.8 s the level has failed and
		// the dialogue is hidden.
		string o = Game.play ("load Level1; wait 3; click Game_Manager Respawn_dialogue true; wait 1; show; wait 5.8; show; wait 0.2");
		Game.in_order (o, "gameplay_dialogue off", "respawn_dialogue on", "fill 0.85", "failed_dialogue on", "respawn_dialogue off", "scene: AdScene");
	}

	[Fact]
	public void escape_on_the_respawn_dialogue_fails_the_level ()
	{
		string o = Game.play ("load Level1; wait 3; click Game_Manager Respawn_dialogue true; key Escape; show; wait 0.3");
		Game.in_order (o, "failed_dialogue on", "respawn_dialogue off", "scene: AdScene");
	}

	[Fact]
	public void respawn_and_revive_put_the_car_back_and_reset_the_timer ()
	{
		// After a respawn or a revive, Escape pauses the level, as get reports Game_Pause, and the
		// next Escape resumes it.
		string o = Game.play ("load Level1; wait 5; click Game_Manager Respawn_dialogue true; click Game_Manager respawn_vehicle; wait 0.02; show;"
			+ "key Escape; get Game_Manager current_Status; key Escape;"
			+ "wait 3; click Game_Manager Respawn_dialogue true; click Game_Manager Revive_chance; wait 0.02; show; key Escape; get Game_Manager current_Status");
		Game.in_order (o, "gameplay_dialogue on", "respawn_dialogue off", "Car1 on (0.00, 1.00, 0.00)", "text \"1:0\"", "current_Status Game_Pause",
			"gameplay_dialogue on", "respawn_dialogue off", "Car1 on (0.00, 1.00, 0.00)", "text \"1:0\"", "current_Status Game_Pause");
	}

	[Fact]
	public void a_respawn_tap_before_the_delay_ends_is_ignored ()
	{
		// Nothing stops the car falling, so a negative y shows that the tap 0.5 s after the first
		// left it in place; taps 0.6 s later, and 1.5 s after the dialogue opens, put it back at y
		// 1.
		string o = Game.play ("load Level1; wait 3; click Game_Manager respawn_vehicle; wait 0.5; click Game_Manager respawn_vehicle; wait 0.02; show;"
			+ "wait 0.6; click Game_Manager respawn_vehicle; wait 0.02; show;"
			+ "wait 0.5; click Game_Manager Respawn_dialogue true; wait 1.5; click Game_Manager respawn_vehicle; wait 0.02; show");
		Game.in_order (o, "Car1 on (0.00, -", "Car1 on (0.00, 1.00, 0.00)", "Car1 on (0.00, 1.00, 0.00)");
	}

	[Fact]
	public void watch_video_shows_loading_then_video_not_found ()
	{
		string o = Game.play ("load Level1; wait 3; click Game_Manager Respawn_dialogue true; click Game_Manager watch_videoTo_Revice; wait 0.2; show; wait 0.6; show");
		Game.in_order (o, "text \"Loading...\"", "text \"Video Not Found!\"");
	}
}

public class Menu
{
	[Fact]
	public void locked_and_never_loading_levels_do_nothing ()
	{
		// With fresh prefs level1 is open and level2 locked; the menu builds no Level8, and no
		// Store scene loads even after 4.1 s.
		string o = Game.play ("wait 0.2; show; click Level_Screen Load_level Level2; click Level_Screen Load_level Level8; wait 4.1; show");
		Game.in_order (o, "Lock1 off", "Lock2 on", "loadingPanel off");
		Assert.DoesNotContain ("scene: Store", o);
	}

	[Fact]
	public void an_open_level_shows_loading_and_the_store_after_four_seconds_keeps_it ()
	{
		// The name printed at 3.9 s precedes "scene: Store", which has come by 4.1 s; the static
		// field selected_level still holds Level1 there.
		string o = Game.play ("click Level_Screen Load_level Level1; show; wait 3.9; get Level_Screen name; wait 0.2; get Store_Manager selected_level");
		Game.in_order (o, "sound: PlaySound", "loadingPanel on", "Level_Screen name", "scene: Store", "selected_level Level1");
	}

	[Fact]
	public void level7_shows_the_more_levels_text ()
	{
		string prefs = Path.GetTempFileName ();
		File.WriteAllText (prefs, "level7=1\n");
		string o = Game.play ("click Level_Screen Load_level Level7; show; wait 1.1; show", prefs);
		Game.in_order (o, "more_levels_text on", "more_levels_text off");
	}

	[Fact]
	public void after_a_completed_level_next_finds_the_next_level ()
	{
		Game.in_order (Game.play ("load Level1; wait 3; touch finish_line; wait 1; click Game_Manager onNextClick; wait 0.2; show"), "scene: menu",
			"Level1 off", "Level2 on");
	}

	[Fact]
	public void the_store_plays_the_selected_level_with_the_chosen_vehicle ()
	{
		string o = Game.play ("click Level_Screen Load_level Level1; wait 4.1; click Store_Manager select_vehicle 1; click Store_Manager play_level; wait 0.2; show");
		Game.in_order (o, "scene: Store", "scene: Level1", "Car1 off", "Car2 on");
	}

	[Fact]
	public void a_sound_toggle_saves_the_opposite_and_the_button_sound_follows_it ()
	{
		// A click prints a non-void result on its own line, hence the lone 0 and 1; Assert.Single
		// proves that only the click after the second toggle played a sound.
		string o = Game.play ("click AudioSetting ToggleSaveSoundEffectsSettings; load menu; get AudioSetting soundEffects; click Level_Screen Load_level Level1;"
			+ "click AudioSetting ToggleSaveSoundEffectsSettings; load menu; click Level_Screen Load_level Level1");
		Game.in_order (o, "\n0\n", "soundEffects 0", "\n1\n", "scene: menu", "sound: PlaySound");
		Assert.Single (o.Split ('\n').Where (l => l.StartsWith ("sound:")));
	}

	[Fact]
	public void the_ad_scene_asks_for_the_cached_ad_then_loads_the_level ()
	{
		// The menu built by start also asks for a cached ad; the ad scene then returns to Level3,
		// the level loaded before it.
		string o = Game.play ("load Level3; load AdScene; wait 0.1");
		Game.in_order (o, "scene: menu", "no cached ad", "scene: Level3", "scene: AdScene", "no cached ad", "scene: Level3");
	}

	[Fact]
	public void more_levels_goes_back_to_the_menu_after_200_frames ()
	{
		// Four seconds are 200 frames: the marker at 3.9 s comes before the menu, which has loaded
		// by 4.1 s.
		Game.in_order (Game.play ("load Level7; wait 3.9; get more_levels name; wait 0.2"), "scene: Level7", "more_levels name", "scene: menu");
	}
}
