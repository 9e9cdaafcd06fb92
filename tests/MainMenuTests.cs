/*
 * Checks the main menu by starting the host as a separate process for each scenario and reading
 * the screens it prints and the PlayerPrefs.txt it leaves: the home page for a named player, the
 * first-launch name prompt, the default name and the exit dialog. Runs that share a directory see
 * what the run before them saved, so a second launch shows what is remembered.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// A created name and the first tutorial step passed, enough to skip the name prompt on launch.
	/// </summary>
	const string named = "hascreatename", passedCareerHint = "haspasstutorial0";

	[Fact]
	public void StartShowsHomePageWithQuickRaceLockedAndSaleCountdown()
	{
		string dir = HostRun.savedPrefs(named, "1", passedCareerHint, "1");
		string screen = HostRun.run(dir, "screen");
		Assert.Contains("UIHomePage(Clone)/btCareer [enabled]", screen);
		Assert.Contains("UIHomePage(Clone)/btQuickGame [disabled]", screen);
		// The sale countdown starts at this first launch, so either 48 hours or 47 and some
		// minutes remain, depending on whether a second has passed.
		Assert.Matches(new Regex("saleTimeCount \"4[78]:[0-5][0-9]:[0-5][0-9]\""), screen);
		Assert.DoesNotContain("UICreatePlayer", screen);
		Assert.Contains("isfirstplay\t0", HostRun.saved(dir));
		Assert.Contains("startSaleTime\t", HostRun.saved(dir));
	}

	[Fact]
	public void FirstStartAsksForNameAndLaterStartsRememberIt()
	{
		string prefs = HostRun.newPrefs();
		string first = HostRun.run(prefs, "screen", "type inputField Rider", "tap btCreate", "tap btCareer", "screen");
		Assert.Contains("UICreatePlayer(Clone)/btCreate [enabled]", first);
		Assert.Contains("UIPublic(Clone)/moneyValue \"0\"", first);
		Assert.Contains("UIPublic(Clone)/goldValue \"0\"", first);
		Assert.Contains("playername\tRider", System.IO.File.ReadAllText(prefs + "/PlayerPrefs.txt"));
		string next = HostRun.run(prefs, "screen");
		Assert.DoesNotContain("UICreatePlayer", next);
		Assert.Contains("UIHomePage(Clone)/btCareer", next);
	}

	[Fact]
	public void EmptyNameBecomesPlayer()
	{
		string prefs = HostRun.newPrefs();
		// A name of only spaces counts as empty and is saved as Player.
		HostRun.run(prefs, "type inputField   ", "tap btCreate");
		Assert.Contains("playername\tPlayer", System.IO.File.ReadAllText(prefs + "/PlayerPrefs.txt"));
	}

	[Fact]
	public void BackKeyOpensExitDialogWhoseNoClosesAndYesQuits()
	{
		string prefs = HostRun.savedPrefs(named, "1", passedCareerHint, "1");
		string output = HostRun.run(prefs, "key Escape", "screen", "tap btNo", "screen", "key Escape", "tap btYes", "screen");
		// The output is cut at each echoed command, so what showed before a choice can be told
		// from what showed after it.
		string[] parts = output.Split("> tap btNo");
		Assert.Contains("UIExit(Clone)/btYes [enabled]", parts[0]);
		Assert.DoesNotContain("UIExit", parts[1].Split("> key Escape")[0]);
		Assert.Contains("(the game quit)", parts[1]);
		// No echoed screen command follows btYes: once the game quits, the commands after it are
		// not run.
		Assert.DoesNotContain("> screen", parts[1].Split("> tap btYes")[1]);
	}
}
