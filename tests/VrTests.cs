/*
 * Tests of the VR ride, driven through HostRun: each test gets a player directory and runs a
 * script of taps, waits, key presses and screen captures. It then checks text in the captured
 * screens and, in some tests, the values saved in that directory.
 */
using System.IO;
using System.Linq;
using Xunit;

public class VrTests
{
	/// <summary>A ride with no steering, two seconds a screen, on the traffic the seed gives.</summary>
	static string[] ride(string dir, int screenCount)
	{
		// The script enters the ride, then repeats a two-second wait and a capture screenCount
		// times, so s[i] is taken about 2(i+1) seconds in.
		return HostRun.screens(HostRun.runWith("RANDOM_SEED=19", dir, new[] { "tap btVRMode", "tap btOK" }
			.Concat(Enumerable.Repeat(new[] { "wait 2", "screen" }, screenCount).SelectMany(c => c)).ToArray()));
	}

	[Fact]
	public void HintOkEntersTheRideAndBackKeyReturnsToHomePage()
	{
		string[] s = HostRun.screens(HostRun.run(HostRun.player("shell.gold", "0"), "tap btVRMode", "tap btOK", "wait 2", "screen", "key Escape", "wait 5", "screen"));
		Assert.Contains("UI Root/uiPlay/speedLabel", s[0]);
		Assert.Contains("VRCamera/engineAudio (playing)", s[0]);
		Assert.Contains("VRCamera/background (playing)", s[0]);
		Assert.Contains("UIHomePage(Clone)/btVRMode [enabled]", s[1]);
		Assert.DoesNotContain("uiPlay", s[1]);
	}

	[Fact]
	public void SpeedRisesCoinPaysGoldAndRoadsideBrakes()
	{
		string dir = HostRun.player("shell.gold", "0");
		string[] s = ride(dir, 12);
		Assert.Contains("speedLabel \"045km/h\"", s[0]);
		Assert.Contains("speedLabel \"060km/h\"", s[1]);
		Assert.Contains("coinLabel \"1\"", s[11]);
		Assert.Contains("speedLabel \"030km/h\"", s[11]);
		Assert.Contains("shell.gold\t1", HostRun.saved(dir));
	}

	[Fact]
	public void HittingACarShowsScoreAndBestThenRestarts()
	{
		string dir = HostRun.player("shell.gold", "0");
		string[] s = ride(dir, 7);
		// s[4] is about ten seconds in. By s[6] the restart countdown has ended and the play UI is
		// back.
		Assert.Contains("VRUIComplete/scoreLabel \"250\"", s[4]);
		Assert.Contains("VRUIComplete/bestLabel \"250\"", s[4]);
		Assert.Contains("VRUIComplete/restartTime \"3\"", s[4]);
		Assert.DoesNotContain("VRUIComplete", s[6]);
		Assert.Contains("uiPlay/speedLabel", s[6]);
		Assert.Contains("bestScore\t250", HostRun.saved(dir));
	}

	[Fact]
	public void SteeringKeysTurnTheRideIntoARoadsideWhichBrakes()
	{
		string[] s = HostRun.screens(HostRun.run(HostRun.player(), "tap btVRMode", "tap btOK", "wait 1", "hold A", "wait 2", "screen"));
		Assert.Matches("speedLabel \"0[34][0-9]km/h\"", s[0]);
		// Without steering, three seconds in reads 052km/h, above the 030 to 049 range allowed
		// after holding A.
		Assert.Contains("speedLabel \"052km/h\"", HostRun.screens(HostRun.run(HostRun.player(), "tap btVRMode", "tap btOK", "wait 3", "screen"))[0]);
	}
}
