/*
 * Builds the Game scene by adding its objects to the live scene and linking their references. It
 * starts with GameFlow, which gets every other part. For each name in fighters, it builds a
 * fighter prefab and stores it by reflection in the GameSettings field of that name. Each fighter
 * is a state graph made of State and BasicAnimation components, with transitions set by moves and
 * once. controls() makes the touch zones and swipe buttons and hands them back inside a
 * MachineInput. Wiring after add is fine because Engine runs Start only on the next frame.
 */
using UnityEngine;

// The Game scene: the match's objects, the twelve fighter prefabs and the touch controls.
public static partial class Scenes {

	static void game() {
		AssetLoader loader = add<AssetLoader>("AssetLoader");
		SpriteAtlas atlas = new SpriteAtlas();
		atlas.spriteAtlasPath = "Fighters";
		atlas.spriteAtlasName = "atlas";
		loader.spriteAtlasList = new SpriteAtlas[] {atlas};

		GameSettings settings = add<GameSettings>("GameSettings");
		foreach (string name in fighters) {
			// The name must match a public field of GameSettings exactly, because GetField returns
			// null for an unknown name and SetValue would then throw.
			typeof(GameSettings).GetField(name).SetValue(settings, fighter(name));
		}

		GameBackground background = add<GameBackground>("GameBackground");
		GameFlow flow = add<GameFlow>("GameFlow");
		SelectDifficulty difficulty = add<SelectDifficulty>("SelectDifficulty");
		SelectRules rules = add<SelectRules>("SelectRules");
		VSscreen vs = add<VSscreen>("VSscreen");
		CollisionDetector collision = add<CollisionDetector>("CollisionDetector");
		// controls() adds its own objects to the scene: eight zones, the InputGesture, its four
		// swipe buttons and the MachineInput.
		MachineInput input = controls();
		GameExecution execution = add<GameExecution>("GameExecution");
		ShowRoundResult result = add<ShowRoundResult>("ShowRoundResult");
		Countdown countdown = add<Countdown>("Countdown");

		// DifficultySelect and SelectRules write to the same GameSettings object that GameFlow
		// reads, so all three must get this one instance.
		flow.gameSettings = settings;
		flow.gameExecution = execution;
		flow.showRoundResult = result;
		flow.selectDifficulty = difficulty;
		flow.selectRules = rules;
		flow.vsScreen = vs;
		flow.gameBackground = background;
		flow.collisionDetector = collision;
		flow.mInput = input;
		flow.countdown = countdown;
		difficulty.gameSettings = settings;
		rules.gameSettings = settings;
		vs.gameFlow = flow;
		collision.gameExecution = execution;
		execution.gameFlow = flow;
		// Placeholder 4x4 textures named after their fields, so the screen listing shows them by
		// name.
		execution.sliderRamme = blank("sliderRamme", 4, 4);
		execution.sliderInnhold = blank("sliderInnhold", 4, 4);
		execution.healthBar = blank("healthBar", 4, 4);
		result.gameFlow = flow;
	}

	/// <summary>
	/// Touch zones at the screen's sides (x 0-15% and 85-100%): punch, kick, block, and back on the
	/// left or forward on the right, from 20% of the height down; swipes in the middle.
	/// </summary>
	static MachineInput controls() {
		// Each zone is 0.2 high, so the stacked tops 0.2, 0.4, 0.6 and 0.8 cover 0.2 to 1.0 with
		// no gap or overlap.
		TouchButton punchLeft = zone("punchLeft", 0, 0.2f);
		TouchButton kickLeft = zone("kickLeft", 0, 0.4f);
		TouchButton blockLeft = zone("blockLeft", 0, 0.6f);
		TouchButton back = zone("back", 0, 0.8f);
		// The right column starts at 0.85, so with its 0.15 width it ends exactly at the screen's
		// edge.
		TouchButton punchRight = zone("punchRight", 0.85f, 0.2f);
		TouchButton kickRight = zone("kickRight", 0.85f, 0.4f);
		TouchButton blockRight = zone("blockRight", 0.85f, 0.6f);
		TouchButton forward = zone("forward", 0.85f, 0.8f);

		// MachineInput gets these same button objects, not copies, so a swipe the gesture
		// registers on a button is seen through both references.
		InputGesture gesture = add<InputGesture>("InputGesture");
		gesture.upButton = swipe("up");
		gesture.downButton = swipe("down");
		gesture.leftButton = swipe("swipeLeft");
		gesture.rightButton = swipe("swipeRight");
		// Each direction is a fifth of the screen along one axis and zero along the other.
		gesture.Up = swipeInfo(0, 0.2f);
		gesture.Down = swipeInfo(0, -0.2f);
		gesture.Left = swipeInfo(-0.2f, 0);
		gesture.Right = swipeInfo(0.2f, 0);

		MachineInput input = add<MachineInput>("MachineInput");
		input.buttonUp = gesture.upButton;
		input.buttonDown = gesture.downButton;
		input.buttonSwipeLeft = gesture.leftButton;
		input.buttonSwipeRight = gesture.rightButton;
		input.buttonBackward = back;
		input.buttonForward = forward;
		input.buttonPunchLeft = punchLeft;
		input.buttonPunchRight = punchRight;
		input.buttonKickLeft = kickLeft;
		input.buttonKickRight = kickRight;
		input.buttonBlockLeft = blockLeft;
		input.buttonBlockRight = blockRight;
		return input;
	}

	// a touch zone 15% wide and 20% high; its on-screen button sits inside it
	static TouchButton zone(string name, float x, float y) {
		TouchButton b = add<TouchButton>(name);
		b.touchAreaPosition = new Vector2(x, y);
		b.touchAreaSize = new Vector2(0.15f, 0.2f);
		// 0.045 is (0.15 - 0.06) / 2, the margin that centres a 0.06-wide button across the zone;
		// at zone (0.85, 0.2) the button sits at (0.895, 0.25).
		b.buttonPosition = new Vector2(x + 0.045f, y + 0.05f);
		b.buttonSize = 0.06f;
		// GUI.DrawTexture records the texture's name, so each button appears under its own name in
		// the drawn output.
		b.buttonTexture = blank(name, 64, 64);
		return b;
	}

	static TouchButton swipe(string name) {
		TouchButton b = add<TouchButton>(name);
		// A swipe button gets no touch area or texture; it is driven in gesture mode.
		b.inputGestureMode = true;
		return b;
	}

	// a swipe of (x, y) screen sizes, Unity's y pointing up, give or take a tenth of the screen
	static GestureInfo swipeInfo(float x, float y) {
		GestureInfo g = new GestureInfo();
		g.x = x;
		g.y = y;
		// A swipe counts within 0.1 of the target on each axis, so Up accepts x from -0.1 to 0.1
		// and y from 0.1 to 0.3.
		g.dX = 0.1f;
		g.dY = 0.1f;
		return g;
	}

	/// <summary>
	/// A fighter prefab: its CharacterSM and a state graph with one BasicAnimation a state. All
	/// fighters share the frames in Resources/Fighters.
	/// </summary>
	static CharacterSM fighter(string name) {
		// Engine.prefab keeps the object out of the live list, so none of these components runs
		// until Instantiate copies it. The copy remaps references between components, so each
		// copy's state links point into that copy.
		GameObject go = Engine.prefab(name);
		CharacterSM c = go.AddComponent<CharacterSM>();
		c.name = name;
		c.vsScreenBilde = name;

		// Each call adds one BasicAnimation and one State to the same object, so a fighter holds
		// fifteen of each.
		State idle = state(go, "idle", 2, 4, true, 0, false);
		State walkForward = state(go, "walk", 2, 8, true, 0.01f, false);
		// Walking backward reuses the walk frames, played in reverse with negative horizontal
		// movement.
		State walkBackward = state(go, "walk", 2, 8, true, -0.01f, true);
		State punch = state(go, "punch", 3, 12, false, 0, false);
		State kick = state(go, "kick", 3, 12, false, 0, false);
		State midKick = state(go, "midkick", 3, 12, false, 0, false);
		// Ducking is two states on the same frames; duckEnd plays them reversed, and once chains
		// duckStart to duckEnd to idle.
		State duckStart = state(go, "duck", 2, 6, false, 0, false);
		State duckEnd = state(go, "duck", 2, 6, false, 0, true);
		State block = state(go, "block", 1, 2, false, 0, false);
		State hitHigh = state(go, "hit", 2, 8, false, 0, false);
		State hitMid = state(go, "hit", 2, 8, false, 0, false);
		State knockbackHigh = state(go, "knockback", 2, 8, false, -0.01f, false);
		State knockbackMid = state(go, "knockback", 2, 8, false, -0.01f, false);
		c.knockdownStanding = state(go, "knockdown", 3, 8, false, 0, false);
		c.victory = state(go, "victory", 2, 4, true, 0, false);

		moves(idle, punch, kick, block, duckStart, walkForward, walkBackward, hitHigh, hitMid);
		moves(walkForward, punch, kick, block, duckStart, walkForward, walkBackward, hitHigh, hitMid);
		// Walking backward maps Kick to midKick instead of kick.
		moves(walkBackward, punch, midKick, block, duckStart, walkForward, walkBackward, hitHigh, hitMid);
		walkForward.NoMatch = idle;
		walkBackward.NoMatch = idle;
		// Punch does 10 damage and both kicks 12; block deals none and is marked BLOCKING.
		once(punch, HitType.HIGH, 10, idle);
		once(kick, HitType.HIGH, 12, idle);
		once(midKick, HitType.MID, 12, idle);
		once(block, HitType.BLOCKING, 0, idle);
		once(duckStart, HitType.NONE, 0, duckEnd);
		once(duckEnd, HitType.NONE, 0, idle);
		// attacks and ducks are cut short by a hit
		foreach (State s in new State[] {punch, kick, midKick, duckStart, duckEnd}) {
			s.HitHigh = hitHigh;
			s.HitMid = hitMid;
		}
		// No state in this graph links to knockback, knockdown or victory; CharacterSM only
		// receives them as fields.
		once(hitHigh, HitType.NONE, 0, idle);
		once(hitMid, HitType.NONE, 0, idle);
		once(knockbackHigh, HitType.NONE, 0, idle);
		once(knockbackMid, HitType.NONE, 0, idle);

		// idle serves as both the start state and the standing idle state.
		c.startState = c.standingIdle = idle;
		c.walkForward = walkForward;
		c.walkBackward = walkBackward;
		c.block = block;
		c.duckStart = duckStart;
		c.duckEnd = duckEnd;
		c.hitHigh = hitHigh;
		c.hitMid = hitMid;
		c.knockbackHigh = knockbackHigh;
		c.knockbackMid = knockbackMid;
		return c;
	}

	static State state(GameObject go, string animation, int frames, float fps, bool repeat, float movement, bool reverse) {
		BasicAnimation a = go.AddComponent<BasicAnimation>();
		a.AnimationPath = "Fighters";
		a.AnimationName = animation;
		a.frames = frames;
		a.fps = fps;
		a.repeat = repeat;
		a.horizontalMovement = movement;
		a.reverse = reverse;
		State s = go.AddComponent<State>();
		s.charAnim = a;
		return s;
	}

	static void moves(State s, State punch, State kick, State block, State down, State forward, State backward, State hitHigh, State hitMid) {
		// Sets the eight transitions of s from its inputs and hits; the states it points to stay
		// unchanged.
		s.Punch = punch;
		s.Kick = kick;
		s.Block = block;
		s.Down = down;
		s.Forward = forward;
		s.Backward = backward;
		s.HitHigh = hitHigh;
		s.HitMid = hitMid;
	}

	// a state that plays its animation through, then goes on
	static void once(State s, HitType hitType, float damage, State done) {
		// Each such state ignores input until its animation ends, then moves to done.
		s.hitType = hitType;
		s.attackDamage = damage;
		s.onlyAcceptInputAfterAnimationEnd = true;
		s.animationDone = done;
	}
}
