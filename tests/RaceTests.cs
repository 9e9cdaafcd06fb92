using System.IO;
using System.Linq;
using Xunit;

public class RaceTests
{
	static string player(params string[] more)
	{
		string[] passed = Enumerable.Range(0, 8).SelectMany(i => new[] { "haspasstutorial" + i, "1" }).ToArray();
		return HostRun.savedPrefs(passed.Concat(new[] { "hascreatename", "1", "ismotobuy1", "1", "shell.money", "0" }).Concat(more).ToArray());
	}
	static string saved(string dir) { return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")); }
	static string[] screens(string output)
	{
		return output.Split("\n> ").Where(c => c.StartsWith("screen")).Select(c => c.Substring(c.IndexOf('\n') + 1)).ToArray();
	}

	/// <summary>Full throttle on the first track: out along the straight, two right U-turns, back over the line.</summary>
	public static readonly string[] oneLap = {
		"tap btQuickGame", "tap btTrack0", "wait 9", "press btAddSpeed", "wait 6.5",
		"tilt 1", "wait 5.4", "tilt 0", "wait 6", "tilt 1", "wait 5.4", "tilt 0", "wait 9",
	};

	[Fact]
	public void OneLapQuickRaceIsFinishedByAcceleratingAndSteering()
	{
		string dir = player();
		string[] s = screens(HostRun.run(dir, oneLap.Concat(new[] { "screen", "tap btNo", "tap btNextRace", "wait 5", "screen" }).ToArray()));
		Assert.Contains("UIComplete(Clone)/currentPlayerRank \"1st\"", s[0]);
		Assert.Contains("UIComplete(Clone)/trackName \"Mountain\"", s[0]);
		Assert.Contains("UIRate(Clone)/btYes [enabled]", s[0]);
		Assert.Contains("UIQuickStart(Clone)/btTrack0 [enabled]", s[1]);
		Assert.Contains("completeraceNum\t1", saved(dir));
	}
}
