/*
 * Plays through the menu screens in separate host processes, each started from a saved game built
 * by HostRun.player with extra keys, and checks the printed screens together with the values saved
 * afterwards. HostRun.screens splits the output so the nth screen command's text is s[n], and
 * HostRun.saved reads back the stored keys. Several tests reuse one prefs directory for a second
 * run, or build a second saved game, to check both sides of a rule such as enough and too little
 * money, or a wait not yet over and one already past.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class MenuScreensTests
{

	[Fact]
	public void CareerListsFortyLevelsAndPickingAnOpenOneOpensTheGarage()
	{
		// Level 2 unlocked with a saved rank of 2; the list runs item01 to item40 while its
		// buttons run btTrack0 to btTrack39, so item02 holds btTrack1.
		string dir = HostRun.player("islevelunlock1", "1", "levelrank2", "2");
		string[] s = HostRun.screens(HostRun.run(dir, "tap btCareer", "screen", "tap btTrack1", "screen"));
		Assert.Contains("grid/item01/btTrack0 [enabled]", s[0]);
		Assert.Contains("grid/item02/btTrack1 [enabled]", s[0]);
		Assert.Contains("grid/item03/btTrack2 [disabled]", s[0]);
		Assert.Contains("grid/item40/levelID \"40\"", s[0]);
		Assert.Contains("grid/item02/raceLabel \"KnockOut\"", s[0]);
		Assert.Contains("grid/item02/rankObj/rankNum \"2nd\"", s[0]);
		// The third level is locked and has no rank, so its rank object is absent altogether.
		Assert.DoesNotContain("item03/rankObj", s[0]);
		Assert.Contains("UISelecteMoto(Clone)/btStart [enabled]", s[1]);
		// Picking a level saves its zero-based index, 1 for the second level.
		Assert.Contains("currentTrack\t1", HostRun.saved(dir));
	}

	[Fact]
	public void QuickRaceOpensOnceBikeOneIsOwned()
	{
		string[] s = HostRun.screens(HostRun.run(HostRun.player("ismotobuy1", "1"), "screen", "tap btQuickGame", "screen"));
		Assert.Contains("btQuickGame [enabled]", s[0]);
		Assert.Contains("UIQuickStart(Clone)/btTrack8 [enabled]", s[1]);
	}

	[Fact]
	public void GarageBuysNextBikeOnlyAfterThePreviousIsFullyUpgraded()
	{
		// Bike 0 at level 6, which the test treats as fully upgraded, and 20000 money; buying bike
		// 1 at 10000 leaves 10000 saved.
		string dir = HostRun.player("shell.money", "20000", "motolevel0", "6");
		// The two second wait lets the purchase finish before the screen is read.
		string[] s = HostRun.screens(HostRun.run(dir, "tap btCareer", "tap btTrack0", "tap btNext", "screen", "tap btBuy", "wait 2", "screen"));
		Assert.Contains("btBuy [enabled]", s[0]);
		Assert.Contains("motoBuyValue \"10000\"", s[0]);
		Assert.Contains("btStart [enabled]", s[1]);
		Assert.Contains("ismotobuy1\t1", HostRun.saved(dir));
		Assert.Contains("shell.money\t10000", HostRun.saved(dir));

		// Without bike 0's upgrades, buying stays disabled, even after a reward video has paid
		// out.
		string[] locked = HostRun.screens(HostRun.run(HostRun.player("shell.money", "20000"), "tap btCareer", "tap btTrack0", "tap btNext", "screen",
			"tap btRewardVideo", "wait 0.2", "tap btOK", "screen"));
		Assert.Contains("btBuy [disabled]", locked[0]);
		Assert.Contains("btBuy [disabled]", locked[1]);
	}

	[Fact]
	public void GarageTurntableTurnsWithADragAndSlowsToAStop()
	{
		string[] s = HostRun.screens(HostRun.run(HostRun.player(), "tap btCareer", "tap btTrack0", "screen", "drag motoShowPlatform 40", "wait 1", "screen", "wait 4", "screen", "wait 1", "screen"));
		// Picks the single line that reports the turntable heading.
		Func<string, string> heading = screen => screen.Split('\n').First(l => l.Contains("motoShowPlatform heading"));
		Assert.NotEqual(heading(s[0]), heading(s[1]));
		// Between five and six seconds after the drag the heading no longer changes, so the spin
		// has slowed to a stop.
		Assert.Equal(heading(s[2]), heading(s[3]));
	}

	[Fact]
	public void ShopsOpenInPlaceOfEachOtherAndBackLeavesThemAtOnce()
	{
		string[] s = HostRun.screens(HostRun.run(HostRun.player(), "tap btCareer", "tap btGold", "tap btMoney", "tap btBack", "screen", "tap btBack", "screen"));
		// After gold, then money, then one back, the career list's 40 levels are showing and no
		// money shop: the money shop replaced the gold shop rather than stacking on it.
		Assert.Equal(40, s[0].Split('\n').Count(l => l.Contains("/levelID")));
		Assert.DoesNotContain("UIMoney", s[0]);
		Assert.Contains("UIHomePage(Clone)/btCareer [enabled]", s[1]);
	}

	[Fact]
	public void NotEnoughMoneyOpensPopWindowWhoseYesOpensMoneyShopAndNoReturns()
	{
		// 100 money is far short of the 10000 price, so btBuy opens the pop window while the buy
		// button itself shows disabled.
		string[] s = HostRun.screens(HostRun.run(HostRun.player("shell.money", "100", "motolevel0", "6"),
			"tap btCareer", "tap btTrack0", "tap btNext", "tap btBuy", "screen", "tap btNo", "screen", "tap btNext", "tap btBuy", "tap btYes", "screen"));
		Assert.Contains("UIPopWindow(Clone)/btYes [enabled]", s[0]);
		Assert.Contains("btBuy [disabled]", s[0]);
		Assert.DoesNotContain("UIPopWindow", s[1]);
		Assert.Contains("UISelecteMoto(Clone)/btStart [enabled]", s[1]);
		Assert.Contains("UIMoney(Clone)/btBuyMoney0 [enabled]", s[2]);
	}

	[Fact]
	public void UpgradeWaitsInRealTimeFinishesEarlyForGoldAndRisesWhenTheWaitEnds()
	{
		// The upgrade costs 500 money, from 2000 to 1500, and a one minute wait; finishing early
		// costs 3 gold, from 40 to 37.
		string dir = HostRun.player("shell.money", "2000", "shell.gold", "40");
		string[] s = HostRun.screens(HostRun.run(dir, "tap btCareer", "tap btTrack0", "tap btUpgrade", "screen", "tap btFinish", "screen"));
		Assert.Contains("upgradeTime \"00:01:00\"", s[0]);
		Assert.Contains("moneyValue \"1500\"", s[0]);
		Assert.Contains("speedValue \"234km/h\"", s[1]);
		Assert.Contains("goldValue \"37\"", s[1]);
		Assert.Contains("motolevel0\t2", HostRun.saved(dir));

		// Ticks are 100 ns units, so dividing by 10000000 gives seconds, and minus 120 dates the
		// upgrade start two minutes ago, past the one minute wait.
		long past = DateTime.Now.Ticks / 10000000 - 120;
		string waited = HostRun.player("ismoto0upgrade", "1", "moto0startUpgradeTime", past.ToString());
		// Merely opening the garage completes the overdue upgrade and saves level 2.
		HostRun.run(waited, "tap btCareer", "tap btTrack0");
		Assert.Contains("motolevel0\t2", HostRun.saved(waited));
	}

	[Fact]
	public void ColourIsBoughtForGoldOrAsksForMoreGold()
	{
		string dir = HostRun.player("shell.gold", "40");
		// Colour 3 costs 29 gold here, from 40 to 11; until it is bought btStart is disabled.
		string[] s = HostRun.screens(HostRun.run(dir, "tap btCareer", "tap btTrack0", "tap btColor3", "screen", "tap btBuyColor", "screen"));
		Assert.Contains("btBuyColor [enabled]", s[0]);
		Assert.Contains("btStart [disabled]", s[0]);
		Assert.Contains("btStart [enabled]", s[1]);
		Assert.Contains("ismoto3colorbuy\t1", HostRun.saved(dir));
		Assert.Contains("shell.gold\t11", HostRun.saved(dir));

		// With 5 gold the same purchase opens the pop window asking for more gold.
		string poor = HostRun.screens(HostRun.run(HostRun.player("shell.gold", "5"), "tap btCareer", "tap btTrack0", "tap btColor3", "tap btBuyColor", "screen"))[0];
		Assert.Contains("UIPopWindow(Clone)/btYes [enabled]", poor);
	}

	[Fact]
	public void ShopPacksStayUnpaidAndRewardVideoPaysAndSaves()
	{
		string dir = HostRun.player("shell.gold", "10", "shell.money", "0");
		string output = HostRun.run(dir, "tap btCareer", "tap btMoney", "tap btBuyMoney2", "tap btRewardVideo", "wait 0.2", "screen", "tap btOK", "screen");
		// The shop pack reaches billing as product 9 and is not paid; the reward video instead
		// adds 100 money while gold stays at 10.
		Assert.Contains("billing asked for product 9; not paid", output);
		string[] s = HostRun.screens(output);
		Assert.Contains("UIPopWindow(Clone)/btOK [enabled]", s[0]);
		Assert.Contains("moneyValue \"100\"", s[1]);
		Assert.DoesNotContain("UIPopWindow", s[1]);
		Assert.Contains("shell.money\t100", HostRun.saved(dir));
		Assert.Contains("shell.gold\t10", HostRun.saved(dir));
	}

	[Fact]
	public void AchievementTierIsClaimedOnceForItsGold()
	{
		// 4 finished races exceed tier 3's target of 3; claiming pays 5 gold, disables the button
		// and moves the target to 10.
		string dir = HostRun.player("shell.gold", "0", "cangetachievement3", "0", "nextachievementget3", "0", "completeraceNum", "4");
		string[] s = HostRun.screens(HostRun.run(dir, "tap btCareer", "tap btAchievement", "screen", "tap btGetBonus3", "screen"));
		Assert.Contains("btGetBonus3 [enabled]", s[0]);
		Assert.Contains("progressTXT3 \"4/3\"", s[0]);
		Assert.Contains("description3 \"Finish 3 races\"", s[0]);
		Assert.Contains("btGetBonus3 [disabled]", s[1]);
		Assert.Contains("progressTXT3 \"4/10\"", s[1]);
		Assert.Contains("shell.gold\t5", HostRun.saved(dir));
	}

	[Fact]
	public void TutorialStepsHighlightTheirButtonsAndAreNotShownAgain()
	{
		// Named but with no tutorial step passed, so the first steps run: the next button is
		// enabled while others, such as btSetting and btBack, are disabled.
		string dir = HostRun.savedPrefs("hascreatename", "1");
		string[] s = HostRun.screens(HostRun.run(dir, "screen", "tap btCareer", "screen", "tap btTrack0", "screen"));
		Assert.Contains("btCareer [enabled]", s[0]);
		Assert.Contains("btSetting [disabled]", s[0]);
		Assert.Contains("btTrack0 [enabled]", s[1]);
		Assert.Contains("UIPublic(Clone)/btBack [disabled]", s[1]);
		Assert.Contains("btStart [enabled]", s[2]);
		Assert.Contains("UIPublic(Clone)/btBack [disabled]", s[2]);
		Assert.Contains("haspasstutorial0\t1", HostRun.saved(dir));
		Assert.Contains("haspasstutorial1\t1", HostRun.saved(dir));
		// A second run on the same prefs sees steps 0 and 1 saved as passed, so btSetting is
		// enabled.
		Assert.Contains("btSetting [enabled]", HostRun.screens(HostRun.run(dir, "screen"))[0]);

		// Steps 0 to 3 and 7 are passed but 4 to 6 are not, and bike 0 is at level 5, one short of
		// the level 6 that allows buying bike 1, so the garage steps run in order: upgrade, then
		// next, then buy.
		string garage = HostRun.savedPrefs("hascreatename", "1", "haspasstutorial0", "1", "haspasstutorial1", "1", "haspasstutorial2", "1",
			"haspasstutorial3", "1", "haspasstutorial7", "1", "shell.money", "20000", "shell.gold", "100", "motolevel0", "5");
		s = HostRun.screens(HostRun.run(garage, "tap btCareer", "tap btTrack0", "screen", "tap btUpgrade", "tap btFinish", "wait 1", "screen",
			"tap btNext", "wait 1", "screen", "tap btBuy", "wait 2", "screen"));
		Assert.Contains("btUpgrade [enabled]", s[0]);
		Assert.Contains("btStart [disabled]", s[0]);
		Assert.Contains("btNext [enabled]", s[1]);
		Assert.Contains("btStart [disabled]", s[1]);
		Assert.Contains("btBuy [enabled]", s[2]);
		// While buy is highlighted btPrevious is disabled; after the purchase it comes back and
		// step 6 is saved as passed.
		Assert.Contains("btPrevious [disabled]", s[2]);
		Assert.Contains("btPrevious [enabled]", s[3]);
		Assert.Contains("haspasstutorial6\t1", HostRun.saved(garage));
	}

	[Fact]
	public void BackKeyStepsFromShopToGarageToCareerToHome()
	{
		// Each back key press takes one step back: gold shop to garage, garage to career, career
		// to home.
		string[] s = HostRun.screens(HostRun.run(HostRun.player(), "tap btCareer", "tap btTrack0", "tap btGold", "key Escape", "screen", "key Escape", "screen", "key Escape", "screen"));
		Assert.DoesNotContain("UIGold", s[0]);
		Assert.Contains("UISelecteMoto(Clone)/btStart", s[0]);
		Assert.Contains("UICareerMode(Clone)", s[1]);
		Assert.Contains("UIHomePage(Clone)/btCareer [enabled]", s[2]);
	}
}
