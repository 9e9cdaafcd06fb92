/*
 * Tests the home page's buttons and panels from outside. Each test makes a prefs folder with
 * HostRun.player, optionally seeded with key/value pairs, or with HostRun.newPrefs. It runs a
 * script of taps, keys, waits, leave/return and screen dumps through HostRun.run or runWith. The
 * output is split at each "screen" command with HostRun.after, and the test checks those dumps and
 * the key-tab-value text that HostRun.saved reads back. Reusing one folder across two runs is how
 * a test checks that a value holds across a restart.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class HomePageTests
{
	[Fact]
	public void SettingsSwitchesFlipSaveAndHoldAcrossRestart()
	{
		string dir = HostRun.player();
		string output = HostRun.run(dir, "screen", "tap btSetting", "tap btMusicSwitch", "tap btSoundSwitch", "tap btNotificationSwitch", "screen", "tap btClose", "screen", "leave");
		string[] screens = HostRun.after(output, "screen");
		Assert.Contains("AudioController/Menu (playing)", screens[0]);
		Assert.Contains("musicSwitchLabel \"off\"", screens[1]);
		Assert.Contains("soundSwitchLabel \"off\"", screens[1]);
		Assert.DoesNotContain("Menu (playing)", screens[1]);
		Assert.Contains("UIHomePage(Clone)/btSetting [enabled]", screens[2]);
		Assert.DoesNotContain("notification 1 set", output);
		Assert.Contains("ismusicon\t0", HostRun.saved(dir));

		// The second run reuses the folder, so the switches start in the state saved by the first
		// run, and tapping music once turns the menu track back on.
		screens = HostRun.after(HostRun.run(dir, "tap btSetting", "screen", "tap btMusicSwitch", "screen"), "screen");
		Assert.Contains("musicSwitchLabel \"off\"", screens[0]);
		Assert.Contains("AudioController/Menu (playing)", screens[1]);
	}

	[Fact]
	public void DailyBonusPaysTodaysSlotOnceAndCountsTowardAchievement()
	{
		// Seeding bonusCount 2 with yesterday's date makes btGet2 the claimable slot; claiming it
		// takes shell.money from 0 to 3000, leaves shell.gold at 100 and moves cangetachievement0
		// from -1 to 0.
		string yesterday = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
		string dir = HostRun.player("shell.gold", "100", "shell.money", "0", "shell.bonusCount", "2", "shell.bonusDate", yesterday, "cangetachievement0", "-1");
		string[] screens = HostRun.after(HostRun.run(dir, "tap btDailyBonus", "screen", "tap btGet2", "screen"), "screen");
		Assert.Contains("btGet2 [enabled]", screens[0]);
		Assert.Contains("daysIcon2 \"claim\"", screens[0]);
		Assert.Contains("btGet2 [disabled]", screens[1]);
		Assert.Contains("daysIcon3 \"day4\"", screens[1]);
		Assert.Contains("shell.money\t3000", HostRun.saved(dir));
		Assert.Contains("shell.gold\t100", HostRun.saved(dir));
		Assert.Contains("cangetachievement0\t0", HostRun.saved(dir));

		// A second run on the same day finds no btGet button enabled, so the slot pays out only
		// once.
		string next = HostRun.after(HostRun.run(dir, "tap btDailyBonus", "screen"), "screen")[0];
		Assert.Contains("btGet0 [disabled]", next);
		Assert.DoesNotContain("[enabled]", string.Join("\n", next.Split('\n').Where(l => l.Contains("btGet"))));
	}

	[Fact]
	public void OfflineBonusButtonSlidesInConnectionHintForThreeSeconds()
	{
		// With SHELL_OFFLINE=1 the bonus panel never opens; the connection hint is shown instead
		// and is gone after the 3.5 second wait.
		string output = HostRun.runWith("SHELL_OFFLINE=1", HostRun.player(), "tap btDailyBonus", "screen", "wait 3.5", "screen");
		string[] screens = HostRun.after(output, "screen");
		Assert.Contains("UIHomePage(Clone)/UIHintConnection(Clone) \"No network connection\"", screens[0]);
		Assert.DoesNotContain("UIDailyBonus", output);
		Assert.DoesNotContain("UIHintConnection", screens[1]);
	}

	[Fact]
	public void SaleCountsDownAndItsUnpaidBuyGrantsNothing()
	{
		string dir = HostRun.player();
		string output = HostRun.run(dir, "tap btSale", "tap btGet", "screen", "tap btClose", "screen");
		string[] screens = HostRun.after(output, "screen");
		Assert.Contains("billing asked for product 13; not paid", output);
		Assert.Contains("UISale(Clone)/btGet [enabled]", screens[0]);
		Assert.Contains("btSale [enabled]", screens[1]);
		Assert.DoesNotContain("UISale", screens[1]);
		// The pattern accepts a countdown that begins with either 47 or 48.
		Assert.Matches("saleTimeCount \"4[78]:", screens[1]);
		Assert.DoesNotContain("hasbuysale\t1", HostRun.saved(dir));
	}

	[Fact]
	public void SaleButtonGoesForGoodWhenTheClockRunsOut()
	{
		// DateTime ticks are 100 ns each, so dividing by 10000000 gives seconds, and subtracting
		// 49 * 3600 = 176400 seconds puts the sale start 49 hours back.
		long started = DateTime.Now.Ticks / 10000000 - 49 * 3600;
		string dir = HostRun.player("isfirstplay", "0", "startSaleTime", started.ToString());
		Assert.DoesNotContain("btSale", HostRun.run(dir, "screen"));
		Assert.Contains("isonsale\t0", HostRun.saved(dir));
		// The second run shows that the button stays gone once isonsale has been saved as 0.
		Assert.DoesNotContain("btSale", HostRun.run(dir, "screen"));
	}

	[Fact]
	public void MoreGamesCallsTheShellAndItsHintStaysGone()
	{
		string dir = HostRun.player("hasrate", "1");
		Assert.Contains("[shell] more games shown", HostRun.run(dir, "tap btMoreGame"));
		Assert.Contains("hasshowmoregame\t1", HostRun.saved(dir));
	}

	[Fact]
	public void VrButtonOpensHintOnGoodDeviceAndNoticeOnWeakOne()
	{
		string[] good = HostRun.after(HostRun.run(HostRun.player(), "tap btVRMode", "screen", "tap btCancle", "screen"), "screen");
		Assert.Contains("UIVRHintWindow(Clone)/btOK [enabled]", good[0]);
		Assert.DoesNotContain("UIVRHintWindow", good[1]);
		Assert.Contains("btVRMode [enabled]", good[1]);

		// SYSTEM_MEMORY_MB=512 makes SystemInfo.systemMemorySize report 512, which brings up the
		// pop window in place of the hint window.
		string[] weak = HostRun.after(HostRun.runWith("SYSTEM_MEMORY_MB=512", HostRun.player(), "tap btVRMode", "screen", "tap btOK", "screen"), "screen");
		Assert.Contains("UIVRPopWindow(Clone)/btOK [enabled]", weak[0]);
		Assert.DoesNotContain("UIVRPopWindow", weak[1]);
	}

	[Fact]
	public void BackKeyClosesTopPanelFirstAndIsIgnoredUnderNamePrompt()
	{
		string[] screens = HostRun.after(HostRun.run(HostRun.player(), "tap btSetting", "key Escape", "screen", "tap btDailyBonus", "key Escape", "screen"), "screen");
		Assert.DoesNotContain("UISetting", screens[0]);
		Assert.DoesNotContain("UIExit", screens[0]);
		Assert.DoesNotContain("UIDailyBonus", screens[1]);
		Assert.DoesNotContain("UIExit", screens[1]);

		// A fresh prefs folder opens the create-player prompt, and Escape must not bring up the
		// exit panel over it.
		string unnamed = HostRun.run(HostRun.newPrefs(), "key Escape", "screen");
		Assert.Contains("UICreatePlayer", unnamed);
		Assert.DoesNotContain("UIExit", unnamed);
	}

	[Fact]
	public void LeavingSetsBothNotificationsAndComingBackCancelsThem()
	{
		// HostRun.after(output, "leave")[0] holds the text printed between leave and return, so
		// both notifications must be set there and cancelled after return.
		string output = HostRun.run(HostRun.player(), "leave", "return");
		Assert.Contains("notification 1 set", HostRun.after(output, "leave")[0]);
		Assert.Contains("notification 2 set", HostRun.after(output, "leave")[0]);
		Assert.Contains("notification 1 cancelled", HostRun.after(output, "return")[0]);
		Assert.Contains("notification 2 cancelled", HostRun.after(output, "return")[0]);
	}
}
