/*
 * Finishes Level3 and turns both sounds off in one run, then starts a second run on the same prefs
 * file to check the saved state.
 */
using System.IO;
using Xunit;

public class Progress
{
	[Fact]
	public void open_levels_cash_and_sound_settings_come_back_on_a_new_run ()
	{
		// Sharing this temporary file lets the second run read what the first saved.
		string prefs = Path.GetTempFileName ();
		string first = Game.play ("get data_utility level1; get data_utility level2; click AudioSetting ToggleSaveSoundEffectsSettings;"
			+ "click AudioSetting ToggleSaveBackgroundSoundSettings; load Level3; wait 3; touch finish_line; wait 0.1;"
			+ "get Game_Manager next_level; get data_utility level3; get data_utility level4", prefs);
		// Finishing Level3 must set next_level to Level4 and level4 to 1.
		Game.in_order (first, "level1 1", "level2 0", "\n0\n0\n", "next_level Level4", "level3 0", "level4 1");

		string next = Game.play ("get data_utility level4; get data_utility total_cash; get data_utility sound; get data_utility music; get AudioSetting soundEffects", prefs);
		Game.in_order (next, "level4 1", "total_cash 10000", "sound 0", "music 0", "soundEffects 0");
	}
}
