/*
 * Plays whole sessions through Program.Run and checks the text it prints, which holds command
 * replies and, in the same stream, the engine's logged messages, sounds and animator states. Each
 * test feeds command lines, then matches exact lines, counts substrings or parses printed
 * positions. Play clears PlayerPrefs and each scene load clears the object list, but the engine's
 * state is static and shared, so parallel runs are switched off.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays input lines through the start, as a player would, and reads what it prints.
/// </summary>
public class PlayTests {

	static string Play (params string[] lines) {
		// Saved ints are static, so they are wiped first to keep one test's prefs out of the next.
		PlayerPrefs.DeleteAll();
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(string.Join("\n", lines)), output);
		return output.ToString();
	}

	static string Msg (string method, string args) {
		// Rebuilds the stub's line for a message nobody received, naming the object and then the
		// argument if any: Msg("TakeId", "props, 3") stands for TakeId sent to props with 3.
		return "SendMessage " + method + " has no receiver! (" + args + ")";
	}

	static int Count (string output, string part) {
		return Regex.Matches(output, Regex.Escape(part)).Count;
	}

	/// <summary>
	/// The x and y of each line that shows the object, in order.
	/// </summary>
	static float[][] Positions (string output, string name) {
		// Nested lines start with two spaces per level; only the first two numbers after pos are
		// captured, so 3D lines give x and y too, and the name goes in unescaped, so it must be a
		// plain word.
		MatchCollection m = Regex.Matches(output, "^ *" + name + " \\w+ pos ([-.\\d]+),([-.\\d]+)", RegexOptions.Multiline);
		float[][] all = new float[m.Count][];
		for (int i = 0; i < m.Count; i++) {
			all[i] = new float[] { float.Parse(m[i].Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m[i].Groups[2].Value, CultureInfo.InvariantCulture) };
		}
		return all;
	}

	[Fact]
	public void BrowsingShowsOneCraftAndTellsTheActiveCanvas () {
		// With craft 3 saved, GoRight reports 4 to maincanvas while it is shown; once hancanvas is
		// active the commands report TakeId to props with the chosen id instead.
		string o = Play("prefs crfselid 3", "load hangar", "send craftturn GoRight", "active maincanvas 0", "active hancanvas 1",
			"send craftturn GoLeft", "send craftturn SetPredators", "send craftturn SetFalcons", "send craftturn SetNonSelect",
			"send craftturn SetReBuy", "show craftturn");
		Assert.Contains(string.Join("\n", Msg("SetArrowActives", "maincanvas, 4"), Msg("TakeId", "props, 3"), Msg("TakeId", "props, 4"),
			Msg("TakeId", "props, 0"), Msg("TakeId", "props, 3")), o);
		Assert.Contains("craft3 shown", o);
		// Of the eight crafts only craft3 is shown; the other seven are the only hidden lines.
		Assert.Equal(7, Count(o, "hidden"));
	}

	[Fact]
	public void CraftIdStopsAtZeroAndSeven () {
		string o = Play("load hangar", "send craftturn GoLeft", "send craftturn GoRight", "send craftturn GoRight", "send craftturn GoRight",
			"send craftturn GoRight", "send craftturn GoRight", "send craftturn GoRight", "send craftturn GoRight", "send craftturn GoRight",
			"show craftturn");
		// GoLeft at 0 still reports 0, and eight GoRight steps reach 7 on the seventh and stay
		// there, so 7 is reported twice.
		Assert.StartsWith(Msg("SetArrowActives", "maincanvas, 0"), o);
		Assert.Equal(2, Count(o, "maincanvas, 7"));
		Assert.Contains("craft7 shown", o);
		Assert.Equal(7, Count(o, "hidden"));
	}

	[Fact]
	public void BuyingPaysSavesSelectsAndShowsTheEffect () {
		string o = Play("prefs money 6000", "prefs crfselid 0", "load hangar", "send craftturn GoRight", "send craftturn TakedCraft",
			"show pricetext", "prefs money", "prefs crfselid", "show craft1", "frame 59", "show craft1", "frame", "show craft1");
		// The purchase takes 5000: money 6000 drops to 1000, pricetext reads 1.000 and crfselid
		// saves 1; the effect clone under craft1 survives 59 frames and is gone after the 60th.
		Assert.Contains(Msg("ClickedBuy", "paybuy, 0"), o);
		Assert.Contains("pricetext shown pos 0,0 text \"1.000\"\nmoney 1000\ncrfselid 1", o);
		Assert.Equal(2, Count(o, "  liness(Clone) shown pos 0,0.32,2"));
		Assert.EndsWith("craft1 shown pos 0,0,0\n", o);
	}

	[Fact]
	public void BuyingNeedsTheMoneyAndSelectsWhatIsOwned () {
		string o = Play("prefs money 4999", "load hangar", "send craftturn GoRight", "send craftturn TakedCraft", "prefs money",
			"prefs cps2 1", "send craftturn GoRight", "send craftturn TakedCraft", "prefs money", "prefs crfselid");
		// 4999 is one short of the 5000 a purchase took above, so nothing is bought; with cps2
		// set, craft 2 goes through ClickedSelect and money is unchanged.
		Assert.DoesNotContain("ClickedBuy", o);
		Assert.Contains("money 4999\n" + Msg("SetArrowActives", "maincanvas, 2") + "\n" + Msg("ClickedSelect", "paybuy, 2") + "\nmoney 4999\ncrfselid 0", o);
	}

	[Fact]
	public void PriceTextHasDotsInEveryRange () {
		string o = Play("prefs money 1040000", "load hangar", "send craftturn SetPredators", "send craftturn TakedCraft", "show pricetext",
			"prefs money 5999", "send craftturn SetFalcons", "send craftturn GoRight", "send craftturn TakedCraft", "show pricetext");
		// Dots are placed every three digits, as in 1.000.000, and 999 gets none.
		Assert.Contains("text \"1.000.000\"", o);
		Assert.Contains("text \"999\"", o);
	}

	[Fact]
	public void CraftTurnsOnlyInStateOne () {
		string o = Play("load hangar", "send craftturn SceneState1", "touch 100 100 Moved 10 0", "frame 2", "show craftturn",
			"send craftturn SceneState0", "frame 5", "show craftturn");
		// After SceneState1 a 10-unit drag leaves craftturn at y angle -13.312; after SceneState0
		// five more frames keep exactly that angle, so it is printed twice.
		Assert.Equal(2, Count(o, "craftturn shown pos 0,0,0 angles 0,-13.312,0"));
	}

	[Fact]
	public void ShopShowsTheSavedMoneyWithDots () {
		string o = Play("prefs money 999", "load shop", "show mymny", "prefs money 4005", "load shop", "show mymny",
			"prefs money 1234567", "load shop", "show mymny");
		// Each load reads the saved money into mymny, grouped with dots: 999, 4.005, 1.234.567.
		Assert.Contains("\"999\"\nmymny shown pos 0,0 text \"4.005\"\nmymny shown pos 0,0 text \"1.234.567\"", o);
	}

	[Fact]
	public void ShopEasesByTheDragAndSnapsBackIntoRange () {
		string o = Play("load shop", "touch 9 9 Began", "frame", "touch 9 9 Moved 0 -100", "frame", "show shopcanvas",
			"frame 40", "show shopcanvas", "touch 9 9 Ended", "frame 100", "show shopcanvas",
			"touch 9 9 Began", "frame", "touch 9 9 Moved 0 300", "frame 80", "touch 9 9 Ended", "frame 100", "show shopcanvas");
		float[][] p = Positions(o, "shopcanvas");
		// The first frame covers an eighth of the way to a point 300 below the start: 64 - 300 / 8
		// = 26.5. Forty frames later it is within 10 of -236; after release it settles between 56
		// and 64, and a later 300-unit upward drag ends between 600 and 608.
		Assert.Equal(64 - 300 / 8f, p[0][1], 3);
		Assert.InRange(p[1][1], 64 - 300, 64 - 290);
		Assert.InRange(p[2][1], 56, 64);
		Assert.InRange(p[3][1], 600, 608);
	}

	[Fact]
	public void CoinUpgradePaysFillsTheNextBarAndSaves () {
		string o = Play("prefs money 20000", "prefs xcointime 1", "load shop", "send xcoin TakedxCoin", "show xcoin", "show mymny",
			"prefs xcointime");
		// With one stage already bought the next costs 2000: bar 0 is reported full, bar 1 starts
		// filling with a sound, take moves to 300,-16 and xcointime becomes 2.
		Assert.Contains(Msg("FullInBar", "liquid0") + "\n" + Msg("FillInBar", "liquid1") + "\nsound: AudioSource plays", o);
		Assert.Contains("price0 shown pos 0,0 text \"5.000\"", o);
		Assert.Contains("liquid1 shown", o);
		Assert.Contains("liquid2 hidden", o);
		Assert.Contains("take shown pos 300,-16", o);
		Assert.EndsWith("mymny shown pos 0,0 text \"18.000\"\nxcointime 2\n", o);
	}

	[Fact]
	public void UpgradeStagesMoveThePriceAndEndAtFour () {
		string o = Play("prefs money 19999", "load shop", "show xcoin", "send xcoin TakedxCoin", "show xcoin", "send xcoin TakedxCoin",
			"show xcoin", "send xcoin TakedxCoin", "show xcoin", "send xcoin TakedxCoin", "prefs money", "frame", "show xcoin",
			"load shop", "show xcoin");
		// Stages of 1000, 2000, 5000 and 10000 take 19999 down to 1999 while take moves 95 per
		// stage from 110; after the fourth buy, both after a frame and after a reload, neither
		// take nor price0 is shown.
		Assert.Contains("price1 shown pos 0,0 text \"1.000\"", o);
		Assert.Contains("take shown pos 110,-16", o);
		Assert.Contains("price1 shown pos 0,0 text \"2.000\"", o);
		Assert.Contains("take shown pos 205,-16", o);
		Assert.Contains("price1 shown pos 0,0 text \"10.000\"", o);
		Assert.Contains("take shown pos 395,-16", o);
		Assert.Contains("money 1999\n", o);
		Assert.Equal(4, Count(o, "FillInBar"));
		Assert.Equal(4, Count(o, "take shown"));
		Assert.Equal(4, Count(o, "price0 shown"));
		Assert.Equal(4, Count(o, "FullInBar"));
	}

	[Fact]
	public void UpgradeWithTooLittleMoneyDoesNothing () {
		string o = Play("prefs money 999", "prefs xdistime 3", "load shop", "send xcoin TakedxCoin", "send xdis TakedxDis", "prefs money",
			"prefs xcointime", "prefs xdistime");
		// 999 buys no stage of either kind, so nothing fills and both saved counts stay as they
		// were.
		Assert.DoesNotContain("FillInBar", o);
		Assert.EndsWith("money 999\nxcointime 0\nxdistime 3\n", o);
	}

	[Fact]
	public void DistanceUpgradeIsSavedApart () {
		string o = Play("prefs money 1000", "load shop", "send xdis TakedxDis", "prefs xdistime", "prefs xcointime", "show mymny");
		// 1000 buys the first distance stage, leaving money 0; only xdistime changes.
		Assert.StartsWith(Msg("FillInBar", "liquid0") + "\nsound: AudioSource plays\nxdistime 1\nxcointime 0\nmymny shown pos 0,0 text \"0\"", o);
	}

	[Fact]
	public void MapBuildsSixtyNodesAndMarksTheMission () {
		string o = Play("prefs missionid 13", "load map", "show missions", "frame 89", "show arrow", "frame", "show arrow");
		// Nodes up to 59 keep the scene's layout, e.g. node 59 at 160 x 59 = 9440 with y 100 as 59
		// is odd; missionid 13 selects nodes 0 to 13, fourteen in all, and node 13, unlike 11 or
		// 14, has its Button on and holds the arrow.
		Assert.Contains("  11 shown pos 1760,100 sprite selected Image on Button off Animator on\n    Text shown pos 0,0 text \"12\"", o);
		Assert.Contains("  59 shown pos 9440,100 sprite none Image on Button off Animator off\n    Text shown pos 0,0 text \"60\"", o);
		Assert.DoesNotContain("  60 ", o);
		Assert.Contains("  13 shown pos 2080,100 sprite selected Image on Button on Animator on\n    Text shown pos 0,0 text \"14\"\n    arrow hidden pos 0,48", o);
		Assert.Contains("  14 shown pos 2240,0 sprite none Image on Button off Animator on", o);
		Assert.Equal(14, Count(o, "sprite selected"));
		// The arrow stays hidden for 89 frames; on the 90th FirstPos is sent to it and it shows.
		Assert.Contains("arrow hidden pos 0,48\n" + Msg("FirstPos", "arrow") + "\narrow shown pos 0,48", o);
	}

	[Fact]
	public void MapAnimatesAroundTheMissionAndRemovesPassedGifts () {
		string o = Play("prefs missionid 4", "load map", "show missions", "prefs missionid 48", "load map", "show missions",
			"prefs missionid 60", "load map", "show missions");
		// Splitting on "missions shown" puts the three maps in parts 1 to 3; part 0 is the text
		// before the first.
		string[] maps = o.Split("missions shown");
		// Mission 4 animates eight nodes and keeps gift0, mission 48 nine with gift4 gone but
		// gift6 kept, and mission 60 five with gift6 gone and node 59 selected with its Button on.
		Assert.Equal(8, Count(maps[1], "Animator on"));
		Assert.Contains("  7 shown pos 1120,100 sprite none Image on Button off Animator on", maps[1]);
		Assert.Contains("gift0", maps[1]);
		Assert.Equal(9, Count(maps[2], "Animator on"));
		Assert.Contains("  43 shown pos 6880,100 sprite selected Image on Button off Animator on", maps[2]);
		Assert.Contains("  51 shown pos 8160,100 sprite none Image on Button off Animator on", maps[2]);
		Assert.DoesNotContain("gift4", maps[2]);
		Assert.Contains("gift6", maps[2]);
		Assert.Equal(5, Count(maps[3], "Animator on"));
		Assert.Contains("  59 shown pos 9440,100 sprite selected Image on Button on Animator on", maps[3]);
		Assert.DoesNotContain("gift6", maps[3]);
	}

	[Fact]
	public void PrestigeShowsRankAndLevelAndRaisesIt () {
		string o = Play("prefs pregtype 2", "prefs missionid 13", "load map", "show prestige", "send prestige FirstPrestige",
			"prefs firstpreg", "send prestige NewPrestige", "show prestige", "prefs pregtype", "load map", "show picon");
		// pregtype 2 shows sprite 2 and Prestige 3 and missionid 13 shows Lvl 14; FirstPrestige
		// plays the effect, sends GetPresPack and saves firstpreg 1, and NewPrestige raises
		// pregtype to 3, which a reload keeps.
		Assert.Contains("picon hidden pos 0,0 sprite 2 Image on\n  prestige0 shown pos 0,0 text \"Prestige 3\"\n  prestige1 shown pos 0,0 text \"Prestige 3\"\n  level0 shown pos 0,0 text \"Lvl 14\"", o);
		Assert.Contains(Msg("PlayAnim", "picon") + "\npiehit: AudioSource plays\n" + Msg("GetPresPack", "manager") + "\nfirstpreg 1", o);
		Assert.Contains("picon shown pos 0,0 sprite 3 Image on\n  prestige0 shown pos 0,0 text \"Prestige 4\"", o);
		Assert.EndsWith("pregtype 3\npicon shown pos 0,0 sprite 3 Image on\n", o);
	}

	[Fact]
	public void RankUpEffectShowsLinesThenReportsAndHides () {
		string o = Play("prefs pregtype 5", "load map", "active newage 1", "frame 15", "show newage", "frame", "show newage", "frame 111",
			"show newage", "frame", "show newage");
		// Splitting on "newage " gives one part per show command, since the nested lines never
		// contain that text.
		string[] parts = o.Split("newage ");
		Assert.StartsWith("hit: AudioSource plays", o);
		Assert.Contains("liness hidden", parts[1]);
		Assert.Contains("icon shown pos 0,0 sprite 5", parts[1]);
		Assert.Contains("liness shown", parts[2]);
		Assert.Contains("text shown", parts[2]);
		// Lines and text appear on the 16th frame after activation; the 128th reports GetPresOfCom
		// to the manager and hides newage.
		Assert.EndsWith("hit shown pos 0,0\n" + Msg("GetPresOfCom", "manager") + "\n", parts[3]);
		Assert.StartsWith("hidden", parts[4]);
	}

	[Fact]
	public void FlightStartsCountsDownAndPauses () {
		string o = Play("prefs dotuto 1", "load flight", "touch 1200 100 Began", "frame", "send joy SendFused", "send joy SetGoon",
			"show countdown", "frame 31", "show countdown", "frame", "show countdown", "frame 32", "show countdown", "frame 32",
			"show countdown", "send joy SetPaused", "touch 1200 100 Began", "frame");
		// dotuto 1 skips practice. After SetGoon the countdown stays 3 for 31 frames and then
		// drops every 32 frames; at 0 it sends SetGoState again and hides, and a fire touch after
		// SetPaused fires nothing.
		Assert.StartsWith(Msg("SetGoState", "rig") + "\n" + Msg("PressedFire", "craft") + "\n" + Msg("SendFusion", "craft")
			+ "\ncountdown shown pos 0,0 text \"3\"\ncountdown shown pos 0,0 text \"3\"\ncountdown shown pos 0,0 text \"2\"\ncountdown shown pos 0,0 text \"1\"\n"
			+ Msg("SetGoState", "rig") + "\ncountdown hidden pos 0,0 text \"0\"\n", o);
		Assert.Equal(1, Count(o, "PressedFire"));
	}

	[Fact]
	public void StickFollowsWithinReachAndSpringsBack () {
		string o = Play("prefs dotuto 1", "load flight", "touch 100 100 Began", "frame", "touch 100 100 Moved 16 0", "frame",
			"touch 100 100 Moved 16 0", "frame", "show joy", "touch 100 100 Ended", "frame",
			"show joy", "frame", "show joy", "frame 30", "show joy");
		// Each 16-unit drag sends HorizontalMoves -64, and after two the stick shows 224, 64 right
		// of rest; released, its offset loses a quarter each frame, 64, 48, 36, and is within 1 of
		// 160 after 30 more.
		Assert.Equal(2, Count(o, Msg("HorizontalMoves", "craft, -64")));
		Assert.DoesNotContain("VerticalMoves", o);
		Assert.Contains("joy shown pos 224,160\njoy shown pos 208,160\njoy shown pos 196,160\n", o);
		Assert.InRange(Positions(o, "joy")[3][0], 159, 161);
	}

	[Fact]
	public void StickPitchesPastSixteenFromTheLeftBottomQuarterOnly () {
		string o = Play("prefs dotuto 1", "load flight", "touch 800 100 Moved 0 -3", "frame", "touch 100 100 Moved 0 -3", "frame",
			"show joy", "touch 100 100 Moved 0 -3", "frame", "show joy");
		// With a 1280 by 720 screen, x 800 lies outside the left bottom quarter and moves nothing;
		// from 100,100 each -3 drag lowers the stick 12, and VerticalMoves comes only at 24, past
		// 16.
		Assert.Equal(Msg("SetGoState", "rig") + "\njoy shown pos 160,148\n" + Msg("VerticalMoves", "craft, 24") + "\njoy shown pos 160,136\n", o);
	}

	[Fact]
	public void SpinAndFireZonesPressAndRelease () {
		string o = Play("prefs dotuto 1", "load flight", "touch 1200 250 Began", "frame", "touch 1200 250 Ended", "frame",
			"touch 1200 100 Began", "frame", "touch 1200 100 Ended", "frame", "touch 1200 500 Began", "frame", "touch 1000 100 Began", "frame");
		// At x 1200, y 250 presses and releases spin and y 100 fire; y 500 and x 1000 hit neither
		// zone.
		Assert.Equal(string.Join("\n", Msg("SetGoState", "rig"), Msg("PressedHalf", "craft"), Msg("HalfReRotate", "craft"),
			Msg("PressedFire", "craft"), Msg("NoFire", "craft"), ""), o);
	}

	[Fact]
	public void SecondFingerSteersWhileFireIsHeldButNotWhileSpinIs () {
		string o = Play("prefs dotuto 1", "load flight", "touch 100 100 Began", "frame", "touch 100 100 Stationary", "touch 1200 250 Began",
			"frame", "touch 100 100 Moved 0 -10", "touch 1200 250 Stationary", "frame", "show joy", "touch 100 100 Ended",
			"touch 1200 250 Ended", "frame 30", "touch 1200 100 Began", "frame", "touch 1200 100 Stationary", "touch 100 100 Began", "frame",
			"touch 1200 100 Stationary", "touch 100 100 Moved 10 0", "frame");
		// While spin is held a -10 drag moves the stick 40 down but sends nothing; while fire is
		// held a 10-unit drag sends HorizontalMoves -40.
		Assert.Equal(string.Join("\n", Msg("SetGoState", "rig"), Msg("PressedHalf", "craft"), "joy shown pos 160,120",
			Msg("HalfReRotate", "craft"), Msg("PressedFire", "craft"), Msg("HorizontalMoves", "craft, -40"), ""), o);
	}

	[Fact]
	public void PracticeTeachesStepsThenSavesAndIsSkippedLater () {
		string o = Play("load flight", "show text1", "frame 127", "show text1", "frame", "send joy TutoSet toleft", "show tutoman",
			"touch 100 100 Moved -10 0", "frame", "show scroll", "send joy TutoSet toend", "show text1", "frame 80", "show text1", "frame 80",
			"prefs dotuto", "show tutoman", "show countdown", "load flight");
		// Without dotuto the practice text shows for 127 frames and SetGoState comes on the 128th.
		Assert.StartsWith("text1 shown pos 0,0 text \"Practice Starting...\"\ntext1 shown pos 0,0 text \"Practice Starting...\"\n"
			+ Msg("SetGoState", "rig"), o);
		Assert.Contains("text1 shown pos 0,0 text \"Scroll Left\"", o);
		Assert.Contains("scroll shown", o);
		// A left drag completes the toleft step: ToFeedback, SetHomogo, then scroll hides.
		Assert.Contains(Msg("ToFeedback", "camera") + "\n" + Msg("SetHomogo", "homage") + "\nscroll hidden", o);
		// Level Starting shows 80 frames after toend and NoFire comes within the next 80, after
		// which dotuto is 1, tutoman is gone and the countdown reads 3.
		Assert.Contains("\"Practice Completed...\"\ntext1 shown pos 0,0 text \"Level Starting...\"\n" + Msg("NoFire", "craft")
			+ "\ndotuto 1\nno object tutoman\ncountdown shown pos 0,0 text \"3\"\n" + Msg("SetGoState", "rig") + "\n", o);
		Assert.EndsWith("\"3\"\n" + Msg("SetGoState", "rig") + "\n", o);
	}

	[Fact]
	public void PracticeLetsThroughOnlyTheStepAsked () {
		string o = Play("load flight", "frame 128", "touch 1200 250 Began", "frame", "touch 1200 100 Began", "frame",
			"touch 100 100 Moved 10 0", "frame",
			"send joy TutoSet tohit", "touch 1200 250 Began", "frame", "touch 1200 100 Began", "frame", "touch 1200 100 Ended", "frame",
			"touch 100 100 Moved 10 0", "frame",
			"send joy TutoSet toright", "touch 1200 100 Began", "frame", "touch 100 100 Moved -10 0", "frame",
			"send joy TutoSet toright", "touch 100 100 Moved 10 0", "frame",
			"send joy TutoSet tohalf", "touch 1200 100 Began", "frame", "touch 1200 250 Began", "frame", "show mine");
		// Before a step is asked, spin, fire and stick do nothing; each step then sends TutoId and
		// SetHomAnim and lets only its own controls through. The first toright drag goes left,
		// moving the craft +40 without feedback; the rightward one earns it.
		Assert.Equal(string.Join("\n", Msg("SetGoState", "rig"),
			Msg("TutoId", "touch, tohit"), Msg("SetHomAnim", "homage, 5"), Msg("PressedFire", "craft"), Msg("ToFeedback", "camera"),
			Msg("SetHomogo", "homage"), Msg("NoFire", "craft"),
			Msg("TutoId", "scroll, toright"), Msg("SetHomAnim", "homage, 0"), Msg("HorizontalMoves", "craft, 40"),
			Msg("TutoId", "scroll, toright"), Msg("SetHomAnim", "homage, 0"), Msg("HorizontalMoves", "craft, -40"),
			Msg("ToFeedback", "camera"), Msg("SetHomogo", "homage"),
			Msg("TutoId", "touch, tohalf"), Msg("SetHomAnim", "homage, 4"), Msg("PressedHalf", "craft"), Msg("ToFeedback", "camera"),
			Msg("SetHomogo", "homage"), "mine shown pos 0,0,0", ""), o);
	}

	[Fact]
	public void PracticeFailureResetsAndRestarts () {
		string o = Play("load flight", "frame 128", "send joy TuFailed", "show text1", "frame 127", "frame", "show text1", "frame 128");
		// TuFailed shows Practice Failed; on the 128th frame ToReset goes to rig and the start
		// text returns, and SetGoState follows 128 frames later.
		Assert.EndsWith("text1 shown pos 0,0 text \"Practice Failed...\"\n" + Msg("ToReset", "rig")
			+ "\ntext1 shown pos 0,0 text \"Practice Starting...\"\n" + Msg("SetGoState", "rig") + "\n", o);
	}

	[Fact]
	public void PowerUpBarsTakeSlotsAndReportWhenDone () {
		string o = Play("prefs dotuto 1", "load flight", "key 1", "frame", "key 3", "frame", "key 5", "frame", "show giftbars",
			"send giftbars SetBarResult 0", "send giftbars SetBarResult 1", "show shieldbar", "show gx2bar");
		// Keys 1 and 3 put the shield bar in slot 0 at 242,-152 and the gx2 bar in slot 1 at
		// 320,-240; SetBarResult with a slot number reports to camera and hides that bar.
		Assert.Contains(Msg("SetDefaults", "energy, 0") + "\n" + Msg("SetDefaults", "energy, 1"), o);
		Assert.Contains("shieldbar shown pos 242,-152", o);
		Assert.Contains("gx2bar shown pos 320,-240", o);
		Assert.Contains("energy shown pos 0,0 sprite none Image off", o);
		Assert.EndsWith(Msg("NotShibox", "camera") + "\n" + Msg("NotGx2", "camera") + "\nshieldbar hidden pos 242,-152\n"
			+ "  energy shown pos 0,0\ngx2bar hidden pos 320,-240\n  energy shown pos 0,0\n", o);
	}

	[Fact]
	public void BarsKeepTheirSlotAndTakeTheFirstFreeOne () {
		string o = Play("prefs dotuto 1", "load flight", "key 1", "frame", "key 1", "frame", "key 1", "frame", "key 1", "frame", "key 1",
			"frame", "key 1", "frame", "key 3", "frame", "send giftbars SetBarResult 0", "key 2", "frame", "send giftbars SetBarResult 1",
			"show nitrobar");
		// Six shield keys each resend slot 0, seven SetDefaults for slot 0 with the later nitro's;
		// once slot 0 is freed, nitro takes it while gx2 keeps slot 1.
		Assert.EndsWith(string.Join("\n", Msg("SetDefaults", "energy, 0"), Msg("SetDefaults", "energy, 1"), Msg("NotShibox", "camera"),
			Msg("SetDefaults", "energy, 0"), Msg("NotGx2", "camera"), "nitrobar shown pos 242,-152", "  energy shown pos 0,0", ""), o);
		Assert.Equal(7, Count(o, Msg("SetDefaults", "energy, 0")));
	}

	[Fact]
	public void NitroAndDx2BarsReportToTheRig () {
		string o = Play("prefs dotuto 1", "load flight", "key 2", "key 4", "frame", "send giftbars SetBarResult 1",
			"send giftbars SetBarResult 0", "show nitrobar", "show dx2bar");
		// Keys 2 and 4 in one frame take slots 0 and 1; releasing them reports NotDx2 and NotNitro
		// to rig rather than camera.
		Assert.Contains(Msg("NotDx2", "rig") + "\n" + Msg("NotNitro", "rig") + "\nnitrobar hidden pos 242,-152", o);
		Assert.Contains("dx2bar hidden pos 320,-240", o);
	}

	[Fact]
	public void CameraEasesAndStaysNearForty () {
		string o = Play("prefs dotuto 1", "load flight", "send camera SetVerHeight 64", "frame", "show camera", "frame 300", "show camera",
			"send camera SetVerHeight -200", "frame 300", "show camera");
		Assert.Contains("camera shown pos 0,2,0", o);
		float[][] p = Positions(o, "camera");
		// One frame after SetVerHeight 64 the camera is at y 2, a 32nd of 64; 300 frames later it
		// lies between 40 and 42, and after -200 between -46.25 and -40.
		Assert.InRange(p[1][1], 40, 40 + 64 / 32f);
		Assert.InRange(p[2][1], -40 - 200 / 32f, -40);
	}

	[Fact]
	public void BoxSpinsOneDegreeAFrame () {
		// Three frames give a z angle of 3.
		Assert.EndsWith("box shown pos 0,0 angles 0,0,3\n", Play("load map", "frame 3", "show box"));
	}

	[Fact]
	public void VibrationPlaysItsStates () {
		string o = Play("prefs dotuto 1", "load flight", "send camera Vibra", "send camera SetFow", "send camera SetNonFow");
		Assert.EndsWith("camera: Animator plays vibra\ncamera: Animator plays fow\ncamera: Animator plays refow\n", o);
	}

	[Fact]
	public void AgainActiveShowsEveryChild () {
		// With newage active, AgainActive shows the pieces built hidden.
		string o = Play("load map", "active newage 1", "send newage AgainActive", "show newage");
		Assert.Contains("liness shown", o);
		Assert.Contains("text shown", o);
	}
}
