using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The engine stand-in is one static world: one test at a time, each in a fresh run of the example.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game
{
	// Plays the example as the player would: commands split at ';', a PlayerPrefs file of its own.
	public static string play (string commands, string prefs = null)
	{
		var start = new ProcessStartInfo ("dotnet", "Example.dll \"" + (prefs ?? Path.GetTempFileName ()) + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory
		};
		var p = Process.Start (start);
		p.StandardInput.Write (commands.Replace (';', '\n'));
		p.StandardInput.Close ();
		string output = p.StandardOutput.ReadToEnd ();
		p.WaitForExit ();
		Assert.DoesNotContain ("Exception", output);
		return output;
	}

	// Each part stands in the output after the one before it.
	public static void in_order (string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts) {
			int found = output.IndexOf (part, at);
			Assert.True (found >= 0, "'" + part + "' missing after: " + output.Substring (at));
			at = found + part.Length;
		}
	}
}
