/*
 * Drives whole scenes through Play.run, mixing command strings with Actions that run between
 * commands and Func<bool> conditions that hold the run frame by frame until true. Component state
 * is checked inside those Actions, and the printed output is checked after the run. fight builds
 * the common start of every match, and aiStates records the AI's state changes and closest
 * approach frame by frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The match from setup to the last round, through the example's Game scene.
public class GameTests {

	// menu rows: difficulty Easy, Normal, Hard and rules Best of 3, Best of 5, Slider Fight, Highest Score
	static readonly int[] rows = {324, 396, 468, 540};

	/// <summary>
	/// The steps from the Game scene's start to the first frame of play; a frozen AI stands still.
	/// </summary>
	public static List<object> fight(GameDifficulty difficulty, GameRules rules, bool frozen) {
		// Both assignments run when fight is called, before Play.run starts. A scene that sets the
		// fighter during the run, as SelectCharacter does, overrides Luna. Seed 7 makes
		// UnityEngine.Random.Range give the same sequence on each run.
		GameSettings.selectedCharacter = "Luna";
		UnityEngine.Random.generator = new System.Random(7);
		// (int)difficulty - 1 and (int)rules - 1 index rows, so the enum values count from 1: a
		// value of 2 clicks y 396, the second row.
		List<object> steps = new List<object> {"wait 1.6", "click 640 " + rows[(int)difficulty - 1], "click 1088 612",
			"wait 1.6", "click 640 " + rows[(int)rules - 1], "click 1088 612", "wait 12"};
		// Play answers this condition with 0.0333 s waits until gameIsRunning is true, and gives
		// up after 900 of them.
		steps.Add((Func<bool>)(() => Play.find<GameExecution>().gameIsRunning()));
		if (frozen) {
			steps.Add((Action)(() => {
				ai().deactivate();
				ai().mInput.FORWARD = ButtonState.NOT_PRESSED;
			}));
		}
		return steps;
	}

	/// <summary>
	/// Reads a private instance float field by reflection. A misspelt name leaves GetField with
	/// nothing to call GetValue on, and the call fails.
	/// </summary>
	public static float field(object o, string name) {
		return (float)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static HumanPlayer human() {
		return Play.find<HumanPlayer>();
	}

	static AI ai() {
		return Play.find<AI>();
	}

	[Fact]
	public void matchSetupShowsMenusVersusScreenAndCountdown() {
		GameSettings.selectedCharacter = "Luna";
		List<object> steps = new List<object> {"wait 1.6", "click 1088 612", "screen", "click 640 324", "click 1088 612",
			"wait 1.6", "click 1088 612", "screen", "click 640 324", "click 1088 612"};
		// the countdown's 8 s go by in frames, however many GUI passes the 70 clicks (4.7 s) add
		steps.Add((Func<bool>)(() => (bool)typeof(Countdown).GetField("active", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Play.find<Countdown>())));
		steps.AddRange(Enumerable.Repeat("click 1000 600", 70));
		steps.Add((Action)(() => Assert.False(Play.find<GameExecution>().gameIsRunning())));
		steps.Add("wait 20");
		string o = Play.run("Game", steps.ToArray());
		// Next clicked before any choice leaves each menu in place: neither listing shows Next,
		// and each still shows its own title.
		Assert.DoesNotContain("Next", Play.screen(o, 1));
		Assert.Contains("\"Select difficulty\"", Play.screen(o, 1));
		Assert.DoesNotContain("Next", Play.screen(o, 2));
		Assert.Contains("\"Game Rules\"", Play.screen(o, 2));
		Match vs = Regex.Match(o, "drawn: \\[Luna\\] \\[(\\w+)\\] \"VS\" \"loading...\"");
		Assert.True(vs.Success);
		Assert.NotEqual("Luna", vs.Groups[1].Value);
		// Searching from the VS screen onward, the arena with "3", then "2", then "1" must come
		// before the HUD with both names and health bars.
		Play.inOrder(o.Substring(vs.Index), "drawn: [DarkStreet] \"3\" [sheet] [sheet]", "\"2\"", "\"1\"",
			"drawn: [DarkStreet] \"Luna\" \"" + vs.Groups[1].Value + "\" [healthBar] [healthBar] [sheet] [sheet]");
	}

	[Fact]
	public void touchesAndSwipesMoveAndAnimateThePlayer() {
		List<object> steps = fight(GameDifficulty.EASY, GameRules.BEST_OF_5, true);
		float start = 0;
		CharacterSM c = null;
		steps.Add((Action)(() => {
			c = human().character;
			start = human().ca.positionX;
		}));
		// Touch zones: 1180 650 walks forward, 100 650 walks backward, 100 200 punches and 1180
		// 350 kicks. The two screens are taken before and after the first walk.
		steps.AddRange(new object[] {"screen", "touch 1180 650 0.5", "screen"});
		steps.Add((Action)(() => {
			Assert.Same(c.walkForward, human().mI.mState);
			Assert.True(human().ca.positionX > start + 0.03f);
			start = human().ca.positionX;
		}));
		steps.AddRange(new object[] {"touch 100 650 0.5"});
		steps.Add((Action)(() => {
			Assert.Same(c.walkBackward, human().mI.mState);
			Assert.True(human().ca.positionX < start - 0.03f);
		}));
		steps.AddRange(new object[] {"wait 0.1", "touch 100 200 0.1"});
		steps.Add((Action)(() => Assert.Same(c.standingIdle.Punch, human().mI.mState)));
		steps.AddRange(new object[] {"wait 0.5", "touch 1180 350 0.1"});
		steps.Add((Action)(() => Assert.Same(c.standingIdle.Kick, human().mI.mState)));
		steps.AddRange(new object[] {"wait 0.5", "swipe 640 300 0 150"});
		steps.Add((Action)(() => Assert.Same(c.duckStart, human().mI.mState)));
		string o = Play.run("Game", steps.ToArray());
		// the background scrolls with the player
		Assert.NotEqual(Play.screen(o, 1).Split('\n')[0], Play.screen(o, 2).Split('\n')[0]);
	}

	[Fact]
	public void onScreenButtonsChosenInTheMenuReplaceTheTouchZones() {
		List<object> steps = new List<object> {"click 640 630", "click 640 270", "click 1100 360", "wait 2.1"};
		steps.AddRange(fight(GameDifficulty.EASY, GameRules.BEST_OF_5, true));
		float start = 0;
		steps.Add((Action)(() => start = human().ca.positionX));
		// 1100 590 lies outside the forward button drawn at 1145 612 76 76 (x 1145 to 1221, y 612
		// to 688), so with buttons on it moves nothing. 1180 650, inside that button, walks
		// forward.
		steps.AddRange(new object[] {"screen", "touch 1100 590 0.5"});
		steps.Add((Action)(() => Assert.Equal(start, human().ca.positionX)));
		steps.Add("touch 1180 650 0.5");
		steps.Add((Action)(() => Assert.True(human().ca.positionX > start + 0.03f)));
		string o = Play.run("MainMenu", steps.ToArray());
		Assert.Contains("scene Game", o);
		Assert.Contains("  [forward] 1145 612 76 76\n", Play.screen(o, 1));
		Assert.Contains("  [punchLeft] 57 180 76 76\n", Play.screen(o, 1));
	}

	[Fact]
	public void aiWalksInAndAttacksAtItsDifficultysPace() {
		int easy = aiStates(GameDifficulty.EASY, false).Count(s => s.attackDamage > 0);
		int hard = aiStates(GameDifficulty.HARD, false).Count(s => s.attackDamage > 0);
		Assert.True(easy > 0 && easy < hard, easy + " " + hard);
	}

	[Fact]
	public void aiDucksWhenTheHumanAttacks() {
		foreach (GameDifficulty d in new GameDifficulty[] {GameDifficulty.EASY, GameDifficulty.HARD}) {
			List<State> states = aiStates(d, true);
			Assert.Contains(ai().cSM.duckStart, states);
		}
	}

	// each state the AI enters in its first four seconds against a still human, or eight against
	// a punching one
	static List<State> aiStates(GameDifficulty difficulty, bool punching) {
		List<object> steps = fight(difficulty, GameRules.BEST_OF_5, false);
		List<State> states = new List<State>();
		// closest starts at 1 and keeps the smallest AI-minus-human x seen. It must end between
		// 0.05 and 0.07, so the AI walks in but never gets nearer than 0.05.
		float closest = 1;
		for (int i = 0; i < (punching ? 240 : 120); i++) {
			// When punching, every fourth frame is a 0.0333 s touch on the punch zone instead of a
			// wait, which is 7.5 taps a second.
			steps.Add(punching && i % 4 == 3 ? "touch 100 200 0.0333" : "wait 0.0333");
			steps.Add((Action)(() => {
				if (states.Count == 0 || states[states.Count - 1] != ai().mI.mState) {
					states.Add(ai().mI.mState);
				}
				closest = Math.Min(closest, ai().ca.positionX - human().ca.positionX);
			}));
		}
		steps.Add((Action)(() => {
			Assert.Contains(ai().cSM.walkForward, states);
			Assert.InRange(closest, 0.05f, 0.07f);
		}));
		Play.run("Game", steps.ToArray());
		return states;
	}

	[Theory]
	[InlineData(GameRules.BEST_OF_3, "  [healthBar] 725 108 170 36\n")]
	[InlineData(GameRules.SLIDER_FIGHT, "  [sliderInnhold] 640 109 -28 34\n")]
	[InlineData(GameRules.HIGHEST_SCORE, "  \"1100\" 384 108 192 36\n")]
	public void aLandedPunchPlaysTheHitAndMovesTheHud(GameRules rules, string hud) {
		List<object> steps = fight(GameDifficulty.EASY, rules, true);
		steps.AddRange(new object[] {"touch 1180 650 2", "touch 100 200 0.1", "wait 0.1"});
		steps.Add((Action)(() => Assert.Same(ai().cSM.hitHigh, ai().mI.mState)));
		steps.Add("screen");
		Assert.Contains(hud, Play.screen(Play.run("Game", steps.ToArray()), 1));
	}

	[Theory]
	[InlineData(GameRules.BEST_OF_3, " wins round\"", " wins match\"")]
	[InlineData(GameRules.BEST_OF_5, " wins round\"", " wins match\"")]
	[InlineData(GameRules.SLIDER_FIGHT, " wins\"", "scene MainMenu")]
	[InlineData(GameRules.HIGHEST_SCORE, " wins\"", "scene MainMenu")]
	public void aDecidedMatchReturnsToMainMenu(GameRules rules, string first, string last) {
		List<object> steps = fight(GameDifficulty.HARD, rules, false);
		// HIGHEST_SCORE ends its round only on time, about 90 s in (RulesTests finds it open at 89
		// s and over at 91 s). Play abandons a condition after 900 frames (30 s), so this wait has
		// to come first.
		if (rules == GameRules.HIGHEST_SCORE) {
			steps.Add("wait 88");
		}
		steps.Add((Func<bool>)(() => Play.find<ShowRoundResult>().isActive()));
		steps.Add("wait 1");
		steps.Add((Action)(() => {
			Assert.Same(human().character.knockdownStanding, human().mI.mState);
			Assert.Same(ai().cSM.victory, ai().mI.mState);
		}));
		steps.Add("wait 90");
		string o = Play.run("Game", steps.ToArray());
		Assert.Matches("\"\\w+" + first, o);
		// The first win text must come no later than the last marker, and that marker no later
		// than the main menu's first drawing. For SLIDER_FIGHT and HIGHEST_SCORE the last marker
		// is the scene change itself.
		Assert.True(o.IndexOf(first) <= o.IndexOf(last) && o.IndexOf(last) <= o.IndexOf("scene MainMenu\ndrawn: [backgroundFiller]"));
		Assert.DoesNotContain("Luna wins", o);
	}
}
