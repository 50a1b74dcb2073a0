/*
 * Checks the match rules in two ways. In the first, a GameExecution is built on a bare prefab and
 * its Update is called by reflection at the stub's fixed 1/30 s step, with hits fed through
 * playerHit(damage to A, damage to B). In the second, the full Game scene runs through Play.run
 * with the AI frozen. The last tests cover sprite atlas loading and hit mask unpacking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the match rests on: damage, round ends, hits, state machine, input, assets.
public class RulesTests {

	/// <summary>
	/// Wires GameFlow and GameSettings into a GameExecution, activates it, and runs 0.2 s (6
	/// frames) so that later hits fall past the guard that follows the start.
	/// </summary>
	static GameExecution execution(GameDifficulty difficulty, GameRules rules) {
		GameObject go = Engine.prefab("Rules");
		GameFlow flow = go.AddComponent<GameFlow>();
		flow.gameSettings = go.AddComponent<GameSettings>();
		flow.gameSettings.gameDifficulty = difficulty;
		flow.gameSettings.gameRules = rules;
		GameExecution e = go.AddComponent<GameExecution>();
		e.gameFlow = flow;
		e.activate();
		tick(e, 0.2f);
		return e;
	}

	// runs the component's Update for that many seconds, as the frame loop would
	static void tick(Component c, float seconds) {
		// Update is looked up among non-public methods only. With deltaTime at 1/30 the call count
		// is seconds times 30, rounded: 0.2 s gives 6 calls and 89 s gives 2670.
		MethodInfo update = c.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
			update.Invoke(c, null);
		}
	}

	/// <summary>
	/// On Easy, 100 to A leaves the round open while 91 to B ends it. Hard is the mirror image. On
	/// Normal, 99 to A still falls short.
	/// </summary>
	[Theory]
	[InlineData(GameDifficulty.EASY, 100, 0, roundResult.NOT_OVER)]
	[InlineData(GameDifficulty.EASY, 0, 91, roundResult.PLAYER_A_WINS)]
	[InlineData(GameDifficulty.HARD, 91, 0, roundResult.PLAYER_B_WINS)]
	[InlineData(GameDifficulty.HARD, 0, 100, roundResult.NOT_OVER)]
	[InlineData(GameDifficulty.NORMAL, 99, 0, roundResult.NOT_OVER)]
	public void damageIsScaledByDifficulty(GameDifficulty difficulty, float a, float b, roundResult expected) {
		GameExecution e = execution(difficulty, GameRules.BEST_OF_3);
		e.playerHit(a, b);
		Assert.Equal(expected, e.checkIfRoundOver());
	}

	[Fact]
	public void aSecondHitWithinAFifthOfASecondCountsNothing() {
		GameExecution e = execution(GameDifficulty.NORMAL, GameRules.BEST_OF_3);
		// The second 60 comes within a fifth of a second of the first and counts nothing. After
		// 0.2 s a third 60 lands, and the 120 in total ends the round for B.
		e.playerHit(60, 0);
		e.playerHit(60, 0);
		Assert.Equal(roundResult.NOT_OVER, e.checkIfRoundOver());
		tick(e, 0.2f);
		e.playerHit(60, 0);
		Assert.Equal(roundResult.PLAYER_B_WINS, e.checkIfRoundOver());
	}

	[Fact]
	public void theSliderStopsAtItsEnds() {
		GameExecution e = execution(GameDifficulty.NORMAL, GameRules.SLIDER_FIGHT);
		// 150 to B drives the slider to A's winning end. Then 50 to A moves it back off that end,
		// so the round is open again.
		e.playerHit(0, 150);
		Assert.Equal(roundResult.PLAYER_A_WINS, e.checkIfRoundOver());
		tick(e, 0.2f);
		e.playerHit(50, 0);
		Assert.Equal(roundResult.NOT_OVER, e.checkIfRoundOver());
	}

	[Theory]
	[InlineData(GameRules.BEST_OF_3, 100, 100, 0, roundResult.DRAW)]
	[InlineData(GameRules.BEST_OF_5, 0, 100, 0, roundResult.PLAYER_A_WINS)]
	[InlineData(GameRules.SLIDER_FIGHT, 100, 0, 0, roundResult.PLAYER_B_WINS)]
	[InlineData(GameRules.HIGHEST_SCORE, 0, 10, 89, roundResult.NOT_OVER)]
	[InlineData(GameRules.HIGHEST_SCORE, 0, 10, 91, roundResult.PLAYER_A_WINS)]
	[InlineData(GameRules.HIGHEST_SCORE, 10, 10, 91, roundResult.DRAW)]
	public void eachRuleEndsTheRoundItsOwnWay(GameRules rules, float a, float b, float seconds, roundResult expected) {
		// Highest Score ends only on time. 89 s plus the 0.2 s already run leaves it open, while
		// 91 s closes it for whoever took less damage, and equal damage draws. In Best of 3, 100
		// to each player draws.
		GameExecution e = execution(GameDifficulty.NORMAL, rules);
		e.playerHit(a, b);
		tick(e, seconds);
		Assert.Equal(expected, e.checkIfRoundOver());
	}

	[Theory]
	[InlineData(true, false, false, false)]
	[InlineData(false, true, false, false)]
	[InlineData(true, true, false, false)]
	[InlineData(false, true, true, false)]
	[InlineData(false, true, true, true)]
	public void collisionsHitTheTargetOrTheBlocker(bool humanPunches, bool aiPunches, bool humanBlocks, bool blockReacts) {
		List<object> steps = GameTests.fight(GameDifficulty.EASY, GameRules.BEST_OF_5, true);
		HumanPlayer human = null;
		AI ai = null;
		// past the 0.2 s guard that follows the start; a held block zone blocks for the state's 0.5 s
		steps.Add(humanBlocks ? "touch 100 500 0.2" : "wait 0.2");
		steps.Add((Action)(() => {
			human = Play.find<HumanPlayer>();
			ai = Play.find<AI>();
			// The two stand 0.06 apart, inside the 0.05 to 0.07 gap the AI walks to, so each punch
			// forced below reaches the other.
			human.ca.positionX = 0.45f;
			ai.ca.positionX = 0.51f;
			if (blockReacts) {
				human.character.block.HitHigh = human.character.hitHigh;
			}
			if (humanPunches) {
				human.mI.goToState(human.character.standingIdle.Punch);
			}
			if (aiPunches) {
				ai.mI.goToState(ai.cSM.standingIdle.Punch);
			}
		}));
		steps.Add("wait 0.2");
		steps.Add((Action)(() => {
			GameExecution e = Play.find<GameExecution>();
			// On Easy the AI's punch costs the human 9 (100 to 91), halved to 4.5 when blocked
			// (95.5). The human's punch costs the AI 11 (100 to 89). The last argument compares to
			// three decimal places.
			Assert.Equal(humanBlocks ? 95.5f : aiPunches ? 91f : 100f, GameTests.field(e, "playerAhealth"), 3);
			Assert.Equal(humanPunches ? 89f : 100f, GameTests.field(e, "playerBhealth"), 3);
			Assert.Equal(aiPunches && (!humanBlocks || blockReacts), human.mI.mState == human.character.hitHigh);
			Assert.Equal(humanBlocks && !blockReacts, human.mI.mState == human.character.block);
			Assert.Equal(humanPunches, ai.mI.mState == ai.cSM.hitHigh);
		}));
		Play.run("Game", steps.ToArray());
	}

	[Fact]
	public void statesWaitForTheirAnimationAndFallBackWhenNoInputMatches() {
		List<object> steps = GameTests.fight(GameDifficulty.EASY, GameRules.BEST_OF_5, true);
		Func<HumanPlayer> human = () => Play.find<HumanPlayer>();
		// The punch touch comes while the kick still plays and is ignored. 0.2 s later the kick is
		// over, and with nothing held the state falls back to standingIdle, as the walk does 0.1 s
		// after its touch.
		steps.AddRange(new object[] {"touch 100 350 0.1", "touch 100 200 0.1"});
		steps.Add((Action)(() => Assert.Same(human().character.standingIdle.Kick, human().mI.mState)));
		steps.Add("wait 0.2");
		steps.Add((Action)(() => Assert.Same(human().character.standingIdle, human().mI.mState)));
		steps.Add("touch 1180 650 0.3");
		steps.Add((Action)(() => Assert.Same(human().character.walkForward, human().mI.mState)));
		steps.Add("wait 0.1");
		steps.Add((Action)(() => Assert.Same(human().character.standingIdle, human().mI.mState)));
		Play.run("Game", steps.ToArray());
	}

	[Fact]
	public void punchesFireForAtMostTheHoldTimeAndSwipesPressTheirButton() {
		List<object> steps = GameTests.fight(GameDifficulty.EASY, GameRules.BEST_OF_5, true);
		Func<MachineInput> input = () => Play.find<MachineInput>();
		// Each triple holds a command, the button it should affect and that button's state just
		// after. A 0.2 s punch still reads PRESSED, but a 0.5 s one has lapsed. A 150 px swipe at
		// the centre presses DOWN or UP, while 40 px, or a swipe starting at x 100, presses
		// nothing.
		object[] checks = {
			"touch 100 200 0.2", (Func<ButtonState>)(() => input().PUNCH), ButtonState.PRESSED,
			"touch 100 200 0.5", (Func<ButtonState>)(() => input().PUNCH), ButtonState.NOT_PRESSED,
			"touch 1180 650 0.5", (Func<ButtonState>)(() => input().FORWARD), ButtonState.PRESSED,
			"swipe 640 300 0 150", (Func<ButtonState>)(() => input().DOWN), ButtonState.PRESSED,
			"wait 0.5", (Func<ButtonState>)(() => input().DOWN), ButtonState.NOT_PRESSED,
			"swipe 640 300 0 40", (Func<ButtonState>)(() => input().DOWN), ButtonState.NOT_PRESSED,
			"swipe 100 300 0 150", (Func<ButtonState>)(() => input().DOWN), ButtonState.NOT_PRESSED,
			"swipe 640 400 0 -150", (Func<ButtonState>)(() => input().UP), ButtonState.PRESSED,
			"swipe 640 360 -300 0", (Func<ButtonState>)(() => input().SWIPE_LEFT), ButtonState.PRESSED,
		};
		// button, expected and command are declared inside the loop body, so each closure keeps
		// its own triple. Each check also follows its own 0.5 s wait.
		for (int i = 0; i < checks.Length; i += 3) {
			Func<ButtonState> button = (Func<ButtonState>)checks[i + 1];
			ButtonState expected = (ButtonState)checks[i + 2];
			string command = (string)checks[i];
			steps.AddRange(new object[] {"wait 0.5", command, (Action)(() => Assert.True(expected == button(), command))});
		}
		// with the left buttons alone, a press still ends
		steps.Add((Action)(() => input().buttonPunchRight = input().buttonKickRight = input().buttonBlockRight = null));
		steps.AddRange(new object[] {"wait 0.5", "touch 100 200 0.1", "touch 100 350 0.1", "touch 100 500 0.1", "wait 0.1"});
		steps.Add((Action)(() => Assert.Equal(new ButtonState[] {ButtonState.NOT_PRESSED, ButtonState.NOT_PRESSED, ButtonState.NOT_PRESSED},
			new ButtonState[] {input().PUNCH, input().KICK, input().BLOCK})));
		Play.run("Game", steps.ToArray());
	}

	[Fact]
	public void theOpponentIsNeverPlayerA() {
		foreach (string name in Scenes.fighters) {
			GameSettings.selectedCharacter = name;
			Play.run("Game", "wait 0.0333");
			GameSettings s = Play.find<GameSettings>();
			Assert.Equal(name, s.playerA.name);
			Assert.NotEqual(name, s.playerB.name);
			Assert.NotNull(s.playerB.startState);
		}
	}

	[Fact]
	public void framesLoadFromTheAtlasAndMissingSpritesAreDropped() {
		Engine.scenes["Loader"] = () => {
			AssetLoader loader = new GameObject("AssetLoader").AddComponent<AssetLoader>();
			SpriteAtlas atlas = new SpriteAtlas();
			atlas.spriteAtlasPath = "Fighters";
			atlas.spriteAtlasName = "atlas";
			loader.spriteAtlasList = new SpriteAtlas[] {atlas};
		};
		BasicAnimation pingPong = animation(true, false), reverse = animation(false, true);
		AnimationFrame missing = null;
		// the atlas loads anew, on a machine whose locale writes 0,5 and 1.000
		typeof(AssetLoader).GetField("atlasLoaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		((System.Collections.IDictionary)typeof(AssetLoader).GetField("spriteAtlas", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		// With ',' as the decimal mark and '.' as the group mark, a parse that followed the
		// current culture would read the text 0.5 as 5. The fractional x values checked below show
		// that the loader does not depend on the culture.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		string o = Play.run("Loader", (Action)(() => CultureInfo.CurrentCulture = comma), (Action)(() => {
			pingPong.Start();
			reverse.Start();
			missing = new AnimationFrame("Fighters", "nosuch");
		}), (Func<bool>)AssetLoader.isFinished);
		Assert.Contains("Error, missing sprite: nosuch", o);
		Assert.Null(missing.getSprite());
		// Ping-pong lookups 0 to 5 climb through the three frames and come back down: x 0.5,
		// 0.625, 0.75, 0.625, 0.5, 0.5. Reverse starts from the last frame.
		Assert.Equal(new float[] {0.5f, 0.625f, 0.75f, 0.625f, 0.5f, 0.5f}, xs(pingPong, 6));
		Assert.Equal(new float[] {0.75f, 0.625f, 0.5f}, xs(reverse, 3));
		AnimationFrame punch01 = reverse.getFrame(1);
		Assert.Equal(2048, punch01.getSprite().width);
		Assert.Equal(256, punch01.getAtlasInfo().originalHeight);
		Assert.Equal(4096, punch01.getHitMask().Length);
		Assert.NotNull(punch01.getAttackHitMask());
		Assert.Null(reverse.getFrame(0).getAttackHitMask());
	}

	static BasicAnimation animation(bool pingPong, bool reverse) {
		BasicAnimation a = Engine.prefab("Animation").AddComponent<BasicAnimation>();
		a.AnimationPath = "Fighters";
		a.AnimationName = "punch";
		a.frames = 3;
		a.pingPong = pingPong;
		a.reverse = reverse;
		return a;
	}

	// the atlas x of the first frames, wrapping past the end
	static float[] xs(BasicAnimation a, int count) {
		float[] x = new float[count];
		for (int i = 0; i < count; i++) {
			x[i] = a.getFrame(i).getAtlasInfo().x;
		}
		return x;
	}

	[Fact]
	public void maskBitsUnpackLeastSignificantFirst() {
		// GetUninitializedObject makes the frame without running any constructor, so setHitMask
		// alone gives it data.
		AnimationFrame f = (AnimationFrame)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(AnimationFrame));
		f.setHitMask(new TextAsset {bytes = new byte[] {0x05, 0x80}});
		// 0x05 sets bits 0 and 2, which gives true at indexes 0 and 2. 0x80 sets bit 7 of the
		// second byte, which gives index 15.
		Assert.Equal(new bool[] {true, false, true, false, false, false, false, false, false, false, false, false, false, false, false, true}, f.getHitMask());
	}
}
