using System.IO;
using System.Linq;
using Xunit;

public class VrTests
{
	static string player()
	{
		string[] passed = Enumerable.Range(0, 8).SelectMany(i => new[] { "haspasstutorial" + i, "1" }).ToArray();
		return HostRun.savedPrefs(passed.Concat(new[] { "hascreatename", "1", "shell.gold", "0" }).ToArray());
	}
	static string saved(string dir) { return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")); }
	static string[] screens(string output)
	{
		return output.Split("\n> ").Where(c => c.StartsWith("screen")).Select(c => c.Substring(c.IndexOf('\n') + 1)).ToArray();
	}
	/// <summary>A ride with no steering, two seconds a screen, on the traffic the seed gives.</summary>
	static string[] ride(string dir, int screenCount)
	{
		return screens(HostRun.runWith("RANDOM_SEED=19", dir, new[] { "tap btVRMode", "tap btOK" }
			.Concat(Enumerable.Repeat(new[] { "wait 2", "screen" }, screenCount).SelectMany(c => c)).ToArray()));
	}

	[Fact]
	public void HintOkEntersTheRideAndBackKeyReturnsToHomePage()
	{
		string[] s = screens(HostRun.run(player(), "tap btVRMode", "tap btOK", "wait 2", "screen", "key Escape", "wait 5", "screen"));
		Assert.Contains("UI Root/uiPlay/speedLabel", s[0]);
		Assert.Contains("UIHomePage(Clone)/btVRMode [enabled]", s[1]);
		Assert.DoesNotContain("uiPlay", s[1]);
	}

	[Fact]
	public void SpeedRisesCoinPaysGoldAndRoadsideBrakes()
	{
		string dir = player();
		string[] s = ride(dir, 12);
		Assert.Contains("speedLabel \"045km/h\"", s[0]);
		Assert.Contains("speedLabel \"060km/h\"", s[1]);
		Assert.Contains("coinLabel \"1\"", s[11]);
		Assert.Contains("speedLabel \"030km/h\"", s[11]);
		Assert.Contains("shell.gold\t1", saved(dir));
	}

	[Fact]
	public void HittingACarShowsScoreAndBestThenRestarts()
	{
		string dir = player();
		string[] s = ride(dir, 7);
		Assert.Contains("VRUIComplete/scoreLabel \"250\"", s[4]);
		Assert.Contains("VRUIComplete/bestLabel \"250\"", s[4]);
		Assert.Contains("VRUIComplete/restartTime \"3\"", s[4]);
		Assert.DoesNotContain("VRUIComplete", s[6]);
		Assert.Contains("uiPlay/speedLabel", s[6]);
		Assert.Contains("bestScore\t250", saved(dir));
	}
}
