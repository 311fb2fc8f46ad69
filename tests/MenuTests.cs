/*
 * Drives the splash, the menu pages, the settings and badge windows and the command-line switches
 * through a Player's text commands, and checks the lines that `show` prints and the game's
 * statics. Every test but the last starts from Fresh.Player, so statics left by an earlier test
 * are reset first. Menu passes the splash's start button, and Setup then picks a table and opens
 * tab 2. Controls are clicked by the number that heads their show line.
 * RandomizeAlwaysGivesThreeDifferentLots swaps the engine's random source for a scripted one and
 * puts a new one back in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RobotCityPlayer;
using UnityEngine;
using Xunit;

/// <summary>
/// The splash, the menu pages and the command-line switches, driven through the Player.
/// </summary>
public class MenuTests
{
	// The lines of `show` that contain part.
	static string[] Lines(Player p, string part)
	{
		// Each line ends with "\n", so a part may end with it to match a whole style name.
		return p.Run("show").Split('\n').Select(l => l.TrimEnd() + "\n").Where(l => l.Contains(part)).ToArray();
	}

	// Clicks the first (or last) control whose `show` line contains part.
	static string Click(Player p, string part, bool last = false)
	{
		// Assert.NotEmpty makes a missing control fail with a clear message instead of an index
		// error on the next line.
		var lines = Lines(p, part);
		Assert.NotEmpty(lines);
		var line = last ? lines.Last() : lines[0];
		// Skips the line's first character and takes what follows up to the first space, which is
		// the control's number. Only that number is sent to click.
		return p.Run("click " + line.Substring(1, line.IndexOf(' ') - 1));
	}

	// The menu, entered from the splash's start button.
	static Player Menu(params string[] args)
	{
		var p = Fresh.Player(args);
		// Only a guest splash shows this button, since online switches move to the menu on their
		// own; the asserted level change 0 -> 1 proves the menu was loaded.
		Assert.Contains("[level 0 -> 1]", Click(p, "style=startButtonStyle"));
		return p;
	}

	static Player Setup(string table)
	{
		// Picks the table by its toggle's label on the table page, then tab 2 opens the setup page
		// with the start points and lots.
		var p = Menu();
		p.Run("click " + table);
		p.Run("click 2");
		return p;
	}

	static int[] Lots()
	{
		// Fresh sets ParkingLots to true, true, true, false, false, so this gives {0, 1, 2} until
		// a test changes the lots.
		return Enumerable.Range(0, 5).Where(i => VirtualWorldGlobalVars.ParkingLots[i]).ToArray();
	}

	[Fact]
	public void SplashShowsVersionAndStartGoesToMenuGuestStays()
	{
		var p = Fresh.Player();
		Assert.Contains("\"VERSION: 1.0.0\"", p.Run("show"));
		// A guest splash does not leave by itself: waiting prints no level change.
		Assert.DoesNotContain("[level", p.Run("wait 0.1"));
		Assert.Contains("[level 0 -> 1]", Click(p, "style=startButtonStyle"));
	}

	[Fact]
	public void SplashOnlineMovesToMenuOnceAndOffersNewerVersion()
	{
		var p = Fresh.Player("renmeren");
		Assert.Contains("[level 0 -> 1]", p.TakeOutput());
		// Back returns to the splash, which must then stay there and run its version check again.
		Assert.Contains("[level 1 -> 0]", Click(p, "style=backButton"));
		// Shown again: no second move, and the version check runs again.
		Assert.DoesNotContain("[level", p.Run("wait 0.1"));
		Assert.Contains("\"NEW VERSION: 1.1.0 AVAILABLE!\"", p.Run("show"));
		var url = p.Run("click DOWNLOAD NOW");
		Assert.Contains("OpenURL: ", url);
		Assert.Contains("1.1.0", url);
	}

	[Fact]
	public void SplashWithoutDownloadServiceOffersNoUpdate()
	{
		var p = Fresh.Player("cs2n");
		Assert.Contains("[level 0 -> 1]", p.TakeOutput());
		Click(p, "style=backButton");
		Assert.DoesNotContain("[level", p.Run("wait 0.1"));
		Assert.DoesNotContain("NEW VERSION", p.Run("show"));
	}

	[Fact]
	public void TabsSwitchPages()
	{
		// One text found only on each tab's page, indexed by tab number; the loop asserts that
		// exactly the clicked tab's text is shown.
		var pages = new[] { "CURRENT TABLE: PRACTICE", "LENGTH: ", "CHOOSE A STARTING POINT", "PARKING ZONES SELECTED:" };
		var p = Menu();
		// The order returns to tab 0 and ends on tab 3 again, so that going back to a page and
		// clicking the active tab are both covered.
		foreach (int tab in new[] { 1, 2, 3, 0, 3 })
		{
			p.Run("click " + tab);
			var shown = p.Run("show");
			for (int i = 0; i < 4; i++)
				Assert.Equal(i == tab, shown.Contains(pages[i]));
		}
		// Clicking the active tab leaves its page shown.
		p.Run("click 3");
		Assert.Contains(pages[3], p.Run("show"));
	}

	[Fact]
	public void LogOutMakesGuestAndShowsSplashThatStays()
	{
		var p = Fresh.Player("cs2n");
		// With cs2n the player starts in the menu, so log out is clickable at once.
		Assert.Contains("[level 1 -> 0]", Click(p, "style=logOutStyle"));
		Assert.IsType<NullSession>(Session.current);
		Assert.DoesNotContain("[level", p.Run("wait 0.1"));
	}

	[Fact]
	public void TablePagePicksLevel()
	{
		var p = Menu();
		p.Run("click CITY");
		Assert.Equal("CITY", LevelInfo.current.name);
		var shown = p.Run("show");
		Assert.Contains("Toggle[on] \"CITY\"", shown);
		Assert.Contains("\"CURRENT TABLE: CITY\"", shown);
		Assert.Contains(LevelInfo.current.description, shown);
	}

	[Fact]
	public void RobotPagePicksRobotAndShowsItsStats()
	{
		var p = Menu();
		p.Run("click 1");
		Assert.Contains("\"LENGTH: 26 cm | WIDTH: 20 cm  WHEELS: 5.6 cm diameter\"", p.Run("show"));
		p.Run("click REMBOT (W. TOUCH)");
		Assert.Equal("REMBot (w. Touch)", RobotInfo.current.name);
		Assert.Contains("\"LENGTH: 33 cm | WIDTH: 25 cm  WHEELS: 7.0 cm diameter\"", p.Run("show"));
	}

	[Fact]
	public void SetupPagePicksStartPointAndQuality()
	{
		var p = Setup("COMPETITION");
		p.Run("click STARTING POINT 2");
		// The button label differs from the start point's own name, which is sp2.
		Assert.Equal("sp2", LevelInfo.currentStartingPoint.name);
		// The drop-down shows the current level, MEDIUM after Fresh's level 1; clicking it opens
		// the list, and HIGH (SLOWER) sets level 2.
		p.Run("click MEDIUM");
		p.Run("click HIGH (SLOWER)");
		Assert.Equal(2, Options.graphicsQualityLevel);
		var shown = p.Run("show");
		Assert.Contains("Toggle[on] \"STARTING POINT 2\"", shown);
		Assert.Contains("\"HIGH (SLOWER)\" style=DropDown", shown);
	}

	[Fact]
	public void PracticeDisablesEveryLotControl()
	{
		var p = Setup("PRACTICE");
		// The three lot combo boxes and RANDOMIZE; in practice all four are drawn disabled, and
		// clicking RANDOMIZE leaves the lots unchanged.
		var lots = Lines(p, "\"PARKING LOT ").Concat(Lines(p, "RANDOMIZE")).ToArray();
		Assert.Equal(4, lots.Length);
		Assert.All(lots, l => Assert.EndsWith("disabled", l.TrimEnd()));
		p.Run("click RANDOMIZE");
		Assert.Equal(new[] { 0, 1, 2 }, Lots());
	}

	// Engine random numbers from a script, so every draw of RANDOMIZE can be tried.
	class Script : System.Random
	{
		/// <summary>
		/// Next ignores min and max and returns the set values in turn, wrapping around, so the
		/// test alone decides every draw.
		/// </summary>
		int[] next = new int[0];
		int at;
		public void Set(params int[] draw) { next = draw; at = 0; }
		public override int Next(int min, int max) { return next[at++ % next.Length]; }
	}

	[Fact]
	public void RandomizeAlwaysGivesThreeDifferentLots()
	{
		var field = typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static);
		var script = new Script();
		// Replaces the engine Random's private source; finally installs a new unscripted one, so
		// later tests are not left with the script.
		field.SetValue(null, script);
		try
		{
			var p = Setup("COMPETITION");
			for (int draw = 0; draw < 125; draw++)
			{
				// Runs through all 125 triples of 0 to 4, repeats included: draw 31 gives 31 / 25
				// = 1, 31 / 5 % 5 = 1 and 31 % 5 = 1, so RANDOMIZE must cope with three equal
				// draws.
				script.Set(draw / 25, draw / 5 % 5, draw % 5);
				p.Run("click RANDOMIZE");
				var lots = Lots();
				Assert.Equal(3, lots.Length);
				// The combo boxes show the three lots.
				var combos = Lines(p, "\"PARKING LOT ");
				var names = new[] { "1", "3", "4", "6", "9" };
				// Index i of ParkingLots is lot names[i]. The 15 characters from the first quote
				// are the quoted label, such as "PARKING LOT 1" with its quotes. The boxes must
				// list the set lots in index order.
				Assert.Equal(lots.Select(i => "\"PARKING LOT " + names[i] + "\""), combos.Select(l => l.Substring(l.IndexOf('"'), 15)));
			}
		}
		finally { field.SetValue(null, new System.Random()); }
	}

	[Fact]
	public void ComboBoxesNeverRepeatALot()
	{
		var p = Setup("COMPETITION");
		p.Run("click PARKING LOT 1");
		// The open list holds its own lot and the two that no box shows.
		Assert.Equal(new[] { "PARKING LOT 1", "PARKING LOT 6", "PARKING LOT 9" }, Lines(p, "style=redDrop").Select(l => l.Split('"')[1]));
		// Lot 6 has index 3 and replaces lot 1, index 0, so the set lots become {1, 2, 3}.
		Click(p, "\"PARKING LOT 6\" style=redDrop");
		Assert.Equal(new[] { 1, 2, 3 }, Lots());
		p.Run("click PARKING LOT 4");
		// The list begins with the box's own lot and then the lots no box shows, here 1 and 9.
		Assert.Equal(new[] { "PARKING LOT 4", "PARKING LOT 1", "PARKING LOT 9" }, Lines(p, "style=redDrop").Select(l => l.Split('"')[1]));
		// Opening another box closes the first list.
		p.Run("click PARKING LOT 3");
		Assert.Equal("PARKING LOT 3", Lines(p, "style=redDrop")[0].Split('"')[1]);
		Assert.Equal(3, Lines(p, "style=redDrop").Length);
	}

	[Fact]
	public void ReviewShowsNoLotsOnPractice()
	{
		var p = Menu();
		p.Run("click 3");
		var shown = p.Run("show");
		Assert.Contains("\"N/A\"", shown);
		Assert.DoesNotContain("PARKING LOT", shown);
	}

	[Fact]
	public void ReviewStartStoresFinalLotsAndLoadsLevel()
	{
		var p = Setup("COMPETITION");
		p.Run("click PARKING LOT 1");
		// Lot 9 replaces lot 1 in the first box, so the review lists 9, 3 and 4.
		Click(p, "\"PARKING LOT 9\" style=redDrop");
		p.Run("click 3");
		Assert.Equal(new[] { "PARKING LOT 9", "PARKING LOT 3", "PARKING LOT 4" }, Lines(p, "style=SoftBlack2").Select(l => l.Split('"')[1]));
		// The review page's start button is drawn before MenuNavigation's.
		Assert.Contains("[level 1 -> 2]", Click(p, "style=startButton\n"));
		// finalLots holds lot indexes in box order, not lot numbers: 9, 3 and 4 are indexes 4, 1
		// and 2.
		Assert.Equal(new[] { 4, 1, 2 }, VirtualWorldGlobalVars.finalLots);
		Assert.Equal("COMPETITION", LevelInfo.current.name);
	}

	[Fact]
	public void NavigationPagesPickRobotTableAndStartPoint()
	{
		var p = Menu();
		// The navigation's robot button takes the robot's name in upper case, while RobotInfo
		// keeps its own spelling.
		Click(p, "\"EV3 TRAFFICBOT\" style=robotButtonStyle");
		Assert.Equal("EV3 Trafficbot", RobotInfo.current.name);
		Click(p, "style=chooseStartPointButton\n");
		Assert.Contains("\"CHOOSE START POINT\"", p.Run("show"));
		Click(p, "style=blueButton");
		Assert.Equal("sp2", LevelInfo.currentStartingPoint.name);
		Click(p, "style=chooseGameModeButton\n");
		Click(p, "\"CITY\" style=levelButtonStyle");
		Assert.Equal("CITY", LevelInfo.current.name);
		var shown = p.Run("show");
		Assert.Contains("\"CHOOSE TABLE\"", shown);
		Assert.Contains("\"EV3 TRAFFICBOT\" style=whiteLabelTextStyle", shown);
		Assert.Contains("\"START POINT 2\" style=whiteLabelTextStyle", shown);
		Click(p, "style=chooseRobotButton\n");
		Assert.Contains("Toggle[on] \"EV3 TRAFFICBOT\" style=robotButtonStyle", p.Run("show"));
	}

	[Theory]
	[InlineData("style=startButton\n", "[level 1 -> 2]")]
	[InlineData("style=backButton", "[level 1 -> 0]")]
	public void NavigationStartAndBack(string button, string load)
	{
		var p = Menu();
		// Picks the last matching control, which is MenuNavigation's button, since the review
		// page's start button is drawn first.
		Assert.Contains(load, Click(p, button, true));
	}

	[Theory]
	[InlineData("style=closeButton")]
	[InlineData("style=settingRoll")]
	public void SettingsWindowSetsQualityAndLocksMenu(string closer)
	{
		var p = Menu();
		Click(p, "style=settingsButton");
		Assert.Contains("\"SETTINGS:\"", p.Run("show"));
		// While the settings window is open, the navigation's back button is drawn disabled.
		Assert.EndsWith("disabled", Lines(p, "style=backButton")[0].TrimEnd());
		// BtnStyle4 opens the quality list, from which LOW (FASTER) sets level 0.
		Click(p, "style=BtnStyle4");
		Click(p, "\"LOW (FASTER)\" style=BtnStyle5");
		Assert.Equal(0, Options.graphicsQualityLevel);
		Click(p, closer);
		Assert.DoesNotContain("SETTINGS:", p.Run("show"));
		// The setup page shares the choice.
		p.Run("click 2");
		Assert.Contains("\"LOW (FASTER)\" style=DropDown", p.Run("show"));
		Assert.Contains("[level 1 -> 0]", Click(p, "style=backButton"));
	}

	[Fact]
	public void GuestBadgeWindowHasNoBadgesAndLocksRobots()
	{
		var p = Menu();
		Click(p, "style=badgeButton");
		Assert.Contains("\"Guest's Badges: \"", p.Run("show"));
		Assert.Empty(Lines(p, "style=BadgeStyle"));
		// A guest gets no badge rows and every robot button is drawn disabled.
		Assert.All(Lines(p, "style=robotButtonStyle"), l => Assert.EndsWith("disabled", l.TrimEnd()));
		// The badge button closes it again.
		Click(p, "style=badgeButton");
		Assert.DoesNotContain("Badges", p.Run("show"));
		Assert.False(MenuNavigation.bDrawAchievementWindow);
	}

	[Fact]
	public void SignedInBadgeWindowShowsPassedBadgesAndWritesPdf()
	{
		var p = Fresh.Player("cs2n");
		Click(p, "style=badgeButton");
		var passed = new[] { "Parking Pro", "Stop Sign Safety", "Home Base Hero" };
		Assert.Contains("\"Jordan Lee's Badges: \"", p.Run("show"));
		Assert.Equal(passed, Lines(p, "style=BadgeStyle").Select(l => l.Split('"')[1]));
		Assert.Equal(2, Lines(p, "style=DiamondStyle").Length);
		// Deleting first makes the later read prove that this click wrote the file.
		string path = Path.Combine(Application.persistentDataPath, "Badges.pdf");
		File.Delete(path);
		Assert.Contains(path, p.Run("click Create PDF"));
		var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(path));
		Assert.StartsWith("%PDF", pdf);
		// Latin-1 maps each byte to one character, and PDF writes literal text strings inside
		// parentheses, so "(" + name finds each string in the file.
		Assert.All(passed.Append("Jordan Lee"), s => Assert.Contains("(" + s, pdf));
		// A badge that was not passed must not be printed.
		Assert.DoesNotContain("Yield Master", pdf);
	}

	[Fact]
	public void SwitchesPreselectAndAutoloadTheTable()
	{
		string dir = Path.GetDirectoryName(typeof(Player).Assembly.Location);
		// Runs the built player as its own process, because Fresh sets RBC.bRBCAlreadyRun so that
		// in-process players never parse switches; only a fresh start reads these arguments.
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "Player.dll") + "\" ev3_traffic urban_chal sp2 autoloadgame")
			{ RedirectStandardInput = true, RedirectStandardOutput = true };
		using (var proc = Process.Start(info))
		{
			// The table loads at once: the toolkit's tape from the robot to sp2's screen point (2.2 m, 0.3 m
			// at 300 px/m) is zero long. Back in the menu, the switches' robot, table and start point show.
			proc.StandardInput.Write("click 4\nshow\nclick ON\nmouse 660 90\nshow\nclick ttMenu\nclick END GAME\nclick RETURN TO MENU\nshow\nquit\n");
			proc.StandardInput.Close();
			string output = proc.StandardOutput.ReadToEnd();
			// Fails rather than hangs if the process has not exited after 60 seconds, with stdin
			// already closed after the last command.
			Assert.True(proc.WaitForExit(60000));
			Assert.Contains("> click 4\n[level 0 -> 1]\nCreating Messenger Instance...\n[level 1 -> 2]\n", output);
			Assert.Contains("\"30:00\" style=ClockText", output);
			Assert.Contains("\"EV3 TRAFFICBOT\" style=whiteLabelTextStyle", output);
			Assert.Contains("\"COMPETITION\" style=whiteLabelTextStyle", output);
			Assert.Contains("\"START POINT 2\" style=whiteLabelTextStyle", output);
			Assert.Contains("\"0.00 m  0°\"", output);
		}
	}
}
