/*
 * Drives races in separate host processes by timed commands (press and release buttons, tilt for
 * steering, wait in seconds) and reads speed, time, rank and results from the printed screens.
 * racer gives every saved game bike 1 and no money, so rewards show up as exact saved amounts.
 * oneLap is the reference lap that wins track 0; the career win test reuses it after swapping its
 * Quick Race taps for the career ones. speed and seconds parse numbers out of the screen lines the
 * assertions compare.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Owns bike 1, which opens Quick Race, and starts with 0 money so rewards read exactly; extra
	/// pairs are added after these.
	/// </summary>
	static string racer(params string[] more) { return HostRun.player(new[] { "ismotobuy1", "1", "shell.money", "0" }.Concat(more).ToArray()); }

	/// <summary>Full throttle from the countdown on the first track: out along the straight, two right U-turns, back over the line.</summary>
	public static readonly string[] oneLap = {
		"tap btQuickGame", "tap btTrack0", "wait 5", "press btAddSpeed", "wait 9.3",
		"tilt 0.25", "wait 6", "tilt 0", "wait 6.5", "tilt 0.25", "wait 6", "tilt 0", "wait 9",
	};

	[Fact]
	public void OneLapQuickRaceIsFinishedByAcceleratingAndSteering()
	{
		string dir = racer();
		// After the lap, btNo answers the rate dialog and btNextRace returns to the Quick Race
		// list.
		string[] s = HostRun.screens(HostRun.run(dir, oneLap.Concat(new[] { "screen", "tap btNo", "tap btNextRace", "wait 5", "screen" }).ToArray()));
		Assert.Contains("UIComplete(Clone)/currentPlayerRank \"1st\"", s[0]);
		Assert.Contains("UIComplete(Clone)/trackName \"Mountain\"", s[0]);
		Assert.Contains("UIRate(Clone)/btYes [enabled]", s[0]);
		// A quick race gives no reward line; only career wins show rewardMoney.
		Assert.DoesNotContain("rewardMoney", s[0]);
		Assert.Contains("UIQuickStart(Clone)/btTrack0 [enabled]", s[1]);
		Assert.Contains("completeraceNum\t1", HostRun.saved(dir));
	}

	[Fact]
	public void PauseResumesRestartsFromCountdownAndReturnsToQuickRaceWithStickChoiceSaved()
	{
		string dir = racer();
		// Pause, resume, then the back key and btJoyStickNormal before restarting; the restart
		// shows 000 km/h with pause disabled during the countdown, and btMenu returns to Quick
		// Race.
		string[] s = HostRun.screens(HostRun.run(dir, "tap btQuickGame", "tap btTrack0", "wait 5", "press btAddSpeed", "wait 5",
			"tap btPause", "screen", "tap btResume", "wait 1", "screen", "key Escape", "tap btJoyStickNormal", "tap btReset", "wait 0.5", "screen",
			"wait 4", "key Escape", "tap btMenu", "wait 5", "screen"));
		Assert.Contains("UIPause(Clone)/btResume [enabled]", s[0]);
		// Accepts 150 to 299 km/h, from 1 followed by 5 to 9 and one or two digits, or 2 followed
		// by one or two digits.
		Assert.Matches("speedValue \"(1[5-9]|2)[0-9]{1,2} km/h\"", s[1]);
		Assert.Contains("UIPlay/speedValue \"000 km/h\"", s[2]);
		Assert.Contains("UIPlay/btPause [disabled]", s[2]);
		Assert.Contains("UIQuickStart(Clone)/btTrack0 [enabled]", s[3]);
		// Choosing the normal stick saves isGravity as 0.
		Assert.Contains("isGravity\t0", HostRun.saved(dir));
	}

	[Fact]
	public void BrakeSlowsTheBikeAndHardHitCrashesAndRespawnsIt()
	{
		string[] drive = { "tap btQuickGame", "tap btTrack0", "wait 5", "press btAddSpeed", "wait 9", "screen", "press btReduceSpeed", "wait 1", "screen", "release btReduceSpeed" };
		// After braking, sixteen half-second screens are taken with the throttle still held, to
		// catch a crash; the last screen comes two seconds after the throttle is released.
		string[] s = HostRun.screens(HostRun.run(racer(), drive.Concat(Enumerable.Repeat(new[] { "wait 0.5", "screen" }, 16).SelectMany(c => c))
			.Concat(new[] { "release btAddSpeed", "wait 2", "screen" }).ToArray()));
		Assert.True(speed(s[1]) < speed(s[0]) - 20, speed(s[0]) + " then " + speed(s[1]));
		// A crash is the first screen with the fall sound playing; at that screen throttle is
		// disabled.
		int crash = Array.FindIndex(s, x => x.Contains("AudioController/Shuaidao (playing)"));
		Assert.True(crash > 1, "no crash");
		Assert.Contains("UIPlay/btAddSpeed [disabled]", s[crash]);
		// s.Length - 2 is the last held-throttle screen, by which time the bike has respawned and
		// is moving again; the final screen must show it coasting slower.
		Assert.Contains("UIPlay/btAddSpeed [enabled]", s[s.Length - 2]);
		Assert.True(speed(s[s.Length - 2]) > 0);
		Assert.True(speed(s[s.Length - 1]) < speed(s[s.Length - 2]), "coasting from " + speed(s[s.Length - 2]) + " to " + speed(s[s.Length - 1]));
		// No screen may exceed 225 km/h.
		Assert.True(s.Max(speed) <= 225, "past the garage's top speed: " + s.Max(speed));
	}

	[Fact]
	public void QuickRaceRidesTheSavedBike()
	{
		string[] ride = { "tap btQuickGame", "tap btTrack0", "wait 5", "press btAddSpeed", "wait 4", "screen" };
		// Riding the saved bike 1 must be faster after four seconds than the default bike.
		Assert.True(speed(HostRun.screens(HostRun.run(racer("currentPlayerMoto", "1"), ride))[0]) > speed(HostRun.screens(HostRun.run(racer(), ride))[0]));
	}

	/// <summary>
	/// Reads a line such as UIPlay/speedValue "123 km/h": the text between the quotes is split at
	/// the space, giving 123.
	/// </summary>
	static int speed(string screen)
	{
		return int.Parse(screen.Split('\n').First(l => l.Contains("UIPlay/speedValue")).Split('"')[1].Split(' ')[0]);
	}

	[Fact]
	public void LoadingRidersAndCountdownLeadToAKnockOutThatEndsWhenThePlayerIsOut()
	{
		// Waits are cumulative from btStart: loading at 0.5 s, the rider show at 2 s, the race
		// timer at 9 s, the knock-out hint at 36 s and results at 49 s, with no throttle, so the
		// player ends 6th.
		string[] s = HostRun.screens(HostRun.run(racer("islevelunlock1", "1"), "tap btCareer", "tap btTrack1", "tap btStart",
			"wait 0.5", "screen", "wait 1.5", "screen", "wait 7", "screen", "wait 27", "screen", "wait 13", "screen"));
		Assert.Matches("FakeLoading/progressTXT \"[1-9][0-9]%\"", s[0]);
		Assert.Contains("FakeLoading/description \"Make sure you are not the last one", s[0]);
		// With no name saved, the player's slot shows the default Player.
		Assert.Contains("UIBikerShow/bikerName5 \"Player\"", s[1]);
		Assert.Contains("UIBikerShow/countryName \"Holland\"", s[1]);
		Assert.Contains("UIPlay/timeValue \"00:3", s[2]);
		Assert.Matches("timeHintInKnockOut/timeHintValueInKnockOut \"[1-9]\"", s[3]);
		Assert.Contains("UIComplete(Clone)/playMethod \"KnockOut\"", s[4]);
		Assert.Contains("UIComplete(Clone)/currentPlayerRank \"6th\"", s[4]);
	}

	[Fact]
	public void TimeTrialFlagsAddTimeAndTheRaceEndsWhenTimeRunsOut()
	{
		// After 7.5 seconds of throttle a flag has added 18 seconds, so the clock reads more than
		// before; braking then for 120 seconds lets the time run out.
		string[] s = HostRun.screens(HostRun.run(racer("islevelunlock2", "1"), "tap btCareer", "tap btTrack2", "tap btStart", "wait 5", "screen",
			"press btAddSpeed", "wait 7.5", "screen", "release btAddSpeed", "press btReduceSpeed", "wait 120", "screen"));
		int before = seconds(s[0]), after = seconds(s[1]);
		Assert.True(after > before, before + " then " + after);
		Assert.Contains("UIPlay/addTimeHint \"+ 18s\"", s[1]);
		Assert.Contains("UIComplete(Clone)/playMethod \"TimeTrail\"", s[2]);
	}

	/// <summary>
	/// Turns mm:ss into seconds, for example 01:05 into 65.
	/// </summary>
	static int seconds(string screen)
	{
		string time = screen.Split('\n').First(l => l.Contains("UIPlay/timeValue")).Split('"')[1];
		return int.Parse(time.Split(':')[0]) * 60 + int.Parse(time.Split(':')[1]);
	}

	[Fact]
	public void CareerWinUnlocksTheNextLevelKeepsEveryRecordAndRetryGoesToTheGarage()
	{
		// A saved best time for level 0 is kept in first place after the win and the player's
		// record is added below it; commas in stored values come back as %2C.
		string dir = racer("level0topScore0", "t,Ace,10");
		// oneLap.Skip(2) drops its Quick Race taps, which are replaced by the career taps and
		// btStart.
		string[] s = HostRun.screens(HostRun.run(dir, new[] { "tap btCareer", "tap btTrack0", "tap btStart" }.Concat(oneLap.Skip(2))
			.Concat(new[] { "screen", "tap btNo", "tap btRetry", "wait 5", "screen", "key Escape", "screen" }).ToArray()));
		Assert.Contains("UIComplete(Clone)/rewardMoney", s[0]);
		Assert.Contains("UISelecteMoto(Clone)/btStart [enabled]", s[1]);
		Assert.Contains("grid/item02/btTrack1 [enabled]", s[2]);
		Assert.Contains("grid/item01/rankObj/rankNum \"1st\"", s[2]);
		Assert.Contains("islevelunlock1\t1", HostRun.saved(dir));
		// The win pays 500 money, starting from racer's 0.
		Assert.Contains("shell.money\t500", HostRun.saved(dir));
		Assert.Contains("level0topScore0\tt%2CAce%2C10", HostRun.saved(dir));
		Assert.Contains("level0topScore1\tt%2CPlayer%2C", HostRun.saved(dir));
		Assert.Contains("level0topScore2\tt%2C", HostRun.saved(dir));
	}

	[Fact]
	public void BackKeyPausesAndResumes()
	{
		// The first back key in a race pauses it and the second resumes it, re-enabling btPause.
		string[] s = HostRun.screens(HostRun.run(racer(), "tap btQuickGame", "tap btTrack0", "wait 9", "key Escape", "screen", "key Escape", "screen"));
		Assert.Contains("UIPause(Clone)/btResume [enabled]", s[0]);
		Assert.DoesNotContain("UIPause(Clone)/btResume", s[1]);
		Assert.Contains("UIPlay/btPause [enabled]", s[1]);
	}
}
