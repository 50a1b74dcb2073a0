/*
 * Runs the Story scene through Play.run and checks its draw lists. A tap on the page button starts
 * the Dialog, clicks advance it, and timed commands hold it until their time is over. dialog swaps
 * in a command list before that tap. command gives each entry the text "after", so the text
 * command's output can be spotted.
 */
using System;
using UnityEngine;
using Xunit;

// The Story scene's dialog and page button.
public class StoryTests {

	[Fact]
	public void aTapOnThePageButtonStartsTheDialogAndATapElsewhereDoesNothing() {
		string o = Play.run("Story", "click 1000 600", "wait 0.5", "screen", "click 512 288", "wait 0.5");
		// The click at 1000 600 misses the page button, so the page stays at full size,
		// unscrolled.
		Assert.Equal("  [page] 0 0 2560 1440\n", Play.screen(o, 1));
		Assert.EndsWith("drawn: [page] [black]\n", o);
	}

	[Fact]
	public void clicksCarryTheDialogThroughItsCommands() {
		// Page point (0.75, 0.5) of the 2560 by 1440 page is (1920, 720). Drawn at -1280, -360, it
		// lands on (640, 360).
		string o = Play.run("Story", "click 512 288", "wait 1.5", "click 640 100", "wait 2.5", "screen", "click 640 600",
			"wait 1.5", "screen", "click 640 360", "click 640 360", "wait 0.2", "click 640 360", "wait 0.2");
		Play.inOrder(o, "drawn: [page] [black]", "[tekstBoks] \"Night falls on the city.\"", "drawn: [page] [luna] [tekstBoks] \"Luna\" \"Who goes there?\"",
			"drawn: [rain1]", "drawn: [rain2]", "drawn: [page] \"Rain on the rooftops\"", "drawn: [page]\n", "\"To be continued\"", "drawn: [page]\n");
		// scrolled to page point (0.75, 0.5) in the screen's centre
		Assert.StartsWith("  [page] -1280 -360 2560 1440\n  [luna] 0 120 400 600\n", Play.screen(o, 1));
		Assert.Contains("  \"Rain on the rooftops\" 500 72 280 33\n", Play.screen(o, 2));
		Assert.EndsWith("drawn: [page]\nFalse\n", o);
	}

	// the scene's dialog made of these commands, started by a tap on the page button
	static object[] dialog(params DialogCommand[] commands) {
		// The Action runs before the tap, so the tap starts this list rather than the scene's own.
		return new object[] {(Action)(() => Play.find<Dialog>().commands = commands), "click 512 288"};
	}

	static DialogCommand command(DialogCommandType type, float time) {
		DialogCommand d = new DialogCommand();
		d.dialogType = type;
		d.time = time;
		d.text = "after";
		return d;
	}

	[Fact]
	public void aTextWaitsForAFreshPress() {
		object[] steps = dialog(command(DialogCommandType.WAIT, 0.2f), command(DialogCommandType.WAIT_FOR_PLAYER, 0), command(DialogCommandType.TEXT_ON_SCREEN, 0));
		// a touch held from before the wait began does not end it
		string o = Play.run("Story", steps[0], steps[1], "touch 1000 600 0.5", "wait 0.1", "screen", "click 640 360", "wait 0.2", "screen", "click 640 360", "wait 0.2", "screen");
		// The text shows only after a click made once the wait for the player has begun, and the
		// next click clears it.
		Assert.DoesNotContain("\"after\"", Play.screen(o, 1));
		Assert.Contains("\"after\"", Play.screen(o, 2));
		Assert.DoesNotContain("\"after\"", Play.screen(o, 3));
	}

	[Theory]
	[InlineData(DialogCommandType.MOVE, DialogCommandType.WAIT)]
	[InlineData(DialogCommandType.SCROLL, DialogCommandType.WAIT_FOR_SCROLLING)]
	[InlineData(DialogCommandType.FADE_IN, DialogCommandType.WAIT_FOR_FADING)]
	public void aWaitHoldsTheDialogUntilItsTimeIsOver(DialogCommandType start, DialogCommandType wait) {
		object[] steps = dialog(command(start, 1), command(wait, 1), command(DialogCommandType.TEXT_ON_SCREEN, 0));
		// Both commands last 1 s, so at 0.8 s the text is not yet shown and at 1.2 s it is.
		string o = Play.run("Story", steps[0], steps[1], "wait 0.8", "screen", "wait 0.4", "screen");
		Assert.DoesNotContain("\"after\"", Play.screen(o, 1));
		Assert.Contains("\"after\"", Play.screen(o, 2));
	}

	[Theory]
	[InlineData(PageAnchor.LEFT, 0)]
	[InlineData(PageAnchor.RIGHT, 1280)]
	[InlineData(PageAnchor.CENTER, 640)]
	public void movingPutsThePagePointWhereTheAnchorSays(PageAnchor anchor, float x) {
		PageManager p = Engine.prefab("Page").AddComponent<PageManager>();
		p.page.bilde = new Texture2D(2560, 1440);
		// Page point (0.25, 0.75) is (640, 1080) on the page. LEFT puts it at screen x 0, RIGHT at
		// 1280 and CENTER at 640, with y at 360 in each case.
		p.moveToPosition(0.25f, 0.75f, anchor);
		Assert.Equal(x, p.screenPosition(0.25f, 0.75f).x);
		Assert.Equal(360, p.screenPosition(0.25f, 0.75f).y);
	}
}
