using System;
using System.IO;
using System.Linq;
using Xunit;

public class HomePageTests
{
	static readonly string[] named = { "hascreatename", "1", "haspasstutorial0", "1" };

	static string prefs(params string[] more) { return HostRun.savedPrefs(named.Concat(more).ToArray()); }
	static string saved(string dir) { return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")); }
	/// <summary>The output after each command with the given start, up to the next command.</summary>
	static string[] after(string output, string command)
	{
		return output.Split("\n> ").Where(c => c.StartsWith(command)).Select(c => c.Substring(c.IndexOf('\n') + 1)).ToArray();
	}

	[Fact]
	public void SettingsSwitchesFlipSaveAndHoldAcrossRestart()
	{
		string dir = prefs();
		string output = HostRun.run(dir, "screen", "tap btSetting", "tap btMusicSwitch", "tap btSoundSwitch", "tap btNotificationSwitch", "screen", "tap btClose", "screen", "leave");
		string[] screens = after(output, "screen");
		Assert.Contains("AudioController/Menu (playing)", screens[0]);
		Assert.Contains("musicSwitchLabel \"off\"", screens[1]);
		Assert.Contains("soundSwitchLabel \"off\"", screens[1]);
		Assert.DoesNotContain("Menu (playing)", screens[1]);
		Assert.Contains("UIHomePage(Clone)/btSetting [enabled]", screens[2]);
		Assert.DoesNotContain("notification 1 set", output);
		Assert.Contains("ismusicon\t0", saved(dir));

		screens = after(HostRun.run(dir, "tap btSetting", "screen", "tap btMusicSwitch", "screen"), "screen");
		Assert.Contains("musicSwitchLabel \"off\"", screens[0]);
		Assert.Contains("AudioController/Menu (playing)", screens[1]);
	}

	[Fact]
	public void DailyBonusPaysTodaysSlotOnceAndCountsTowardAchievement()
	{
		string yesterday = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
		string dir = prefs("shell.gold", "100", "shell.money", "0", "shell.bonusCount", "2", "shell.bonusDate", yesterday, "cangetachievement0", "-1");
		string[] screens = after(HostRun.run(dir, "tap btDailyBonus", "screen", "tap btGet2", "screen"), "screen");
		Assert.Contains("btGet2 [enabled]", screens[0]);
		Assert.Contains("daysIcon2 \"claim\"", screens[0]);
		Assert.Contains("btGet2 [disabled]", screens[1]);
		Assert.Contains("shell.money\t3000", saved(dir));
		Assert.Contains("shell.gold\t100", saved(dir));
		Assert.Contains("cangetachievement0\t0", saved(dir));

		string next = after(HostRun.run(dir, "tap btDailyBonus", "screen"), "screen")[0];
		Assert.Contains("btGet0 [disabled]", next);
		Assert.DoesNotContain("[enabled]", string.Join("\n", next.Split('\n').Where(l => l.Contains("btGet"))));
	}

	[Fact]
	public void OfflineBonusButtonSlidesInConnectionHintForThreeSeconds()
	{
		string output = HostRun.runWith("SHELL_OFFLINE=1", prefs(), "tap btDailyBonus", "screen", "wait 3.5", "screen");
		string[] screens = after(output, "screen");
		Assert.Contains("UIHomePage(Clone)/UIHintConnection(Clone)", screens[0]);
		Assert.DoesNotContain("UIDailyBonus", output);
		Assert.DoesNotContain("UIHintConnection", screens[1]);
	}

	[Fact]
	public void SaleCountsDownAndItsUnpaidBuyGrantsNothing()
	{
		string dir = prefs();
		string output = HostRun.run(dir, "tap btSale", "tap btGet", "screen", "tap btClose", "screen");
		string[] screens = after(output, "screen");
		Assert.Contains("billing asked for product 13; not paid", output);
		Assert.Contains("UISale(Clone)/btGet [enabled]", screens[0]);
		Assert.Contains("btSale [enabled]", screens[1]);
		Assert.DoesNotContain("UISale", screens[1]);
		Assert.Matches("saleTimeCount \"4[78]:", screens[1]);
		Assert.DoesNotContain("hasbuysale\t1", saved(dir));
	}

	[Fact]
	public void SaleButtonGoesForGoodWhenTheClockRunsOut()
	{
		long started = DateTime.Now.Ticks / 10000000 - 49 * 3600;
		string dir = prefs("isfirstplay", "0", "startSaleTime", started.ToString());
		Assert.DoesNotContain("btSale", HostRun.run(dir, "screen"));
		Assert.Contains("isonsale\t0", saved(dir));
		Assert.DoesNotContain("btSale", HostRun.run(dir, "screen"));
	}

	[Fact]
	public void MoreGamesCallsTheShellAndItsHintStaysGone()
	{
		string dir = prefs("hasrate", "1");
		Assert.Contains("[shell] more games shown", HostRun.run(dir, "tap btMoreGame"));
		Assert.Contains("hasshowmoregame\t1", saved(dir));
	}

	[Fact]
	public void VrButtonOpensHintOnGoodDeviceAndNoticeOnWeakOne()
	{
		string[] good = after(HostRun.run(prefs(), "tap btVRMode", "screen", "tap btCancle", "screen"), "screen");
		Assert.Contains("UIVRHintWindow(Clone)/btOK [enabled]", good[0]);
		Assert.DoesNotContain("UIVRHintWindow", good[1]);
		Assert.Contains("btVRMode [enabled]", good[1]);

		string[] weak = after(HostRun.runWith("SYSTEM_MEMORY_MB=512", prefs(), "tap btVRMode", "screen", "tap btOK", "screen"), "screen");
		Assert.Contains("UIVRPopWindow(Clone)/btOK [enabled]", weak[0]);
		Assert.DoesNotContain("UIVRPopWindow", weak[1]);
	}

	[Fact]
	public void BackKeyClosesTopPanelFirstAndIsIgnoredUnderNamePrompt()
	{
		string[] screens = after(HostRun.run(prefs(), "tap btSetting", "key Escape", "screen", "tap btDailyBonus", "key Escape", "screen", "key Escape", "screen"), "screen");
		Assert.DoesNotContain("UISetting", screens[0]);
		Assert.DoesNotContain("UIExit", screens[0]);
		Assert.DoesNotContain("UIDailyBonus", screens[1]);
		Assert.DoesNotContain("UIExit", screens[1]);
		Assert.Contains("UIExit(Clone)/btYes", screens[2]);

		string unnamed = HostRun.run(HostRun.newPrefs(), "key Escape", "screen");
		Assert.Contains("UICreatePlayer", unnamed);
		Assert.DoesNotContain("UIExit", unnamed);
	}

	[Fact]
	public void LeavingSetsBothNotificationsAndComingBackCancelsThem()
	{
		string output = HostRun.run(prefs(), "leave", "return");
		Assert.Contains("notification 1 set", after(output, "leave")[0]);
		Assert.Contains("notification 2 set", after(output, "leave")[0]);
		Assert.Contains("notification 1 cancelled", after(output, "return")[0]);
		Assert.Contains("notification 2 cancelled", after(output, "return")[0]);
	}
}
