/*
 * Runs the menu scenes from Play.run on clicks and waits. Each test then checks the printed draw
 * lists, the scene changes and, for the toggle, PlayerPrefs. Screen listings taken between clicks
 * pin what was visible at that moment.
 */
using UnityEngine;
using Xunit;

// Splash, main menu, how-to-play guide, character select.
public class MenuTests {

	[Fact]
	public void splashLoadsMainMenuAfterItsTime() {
		// The screen at 3.8 s must come before the MainMenu load, and that load must come by 4.1
		// s.
		string o = Play.run("SplashScreen", "wait 3.8", "screen", "wait 0.3");
		Assert.Contains("drawn: [blackFiller] [logo]", o);
		Assert.True(o.IndexOf("screen:") < o.IndexOf("scene MainMenu"));
	}

	[Fact]
	public void startGameLoadsSelectCharacter() {
		Assert.EndsWith("scene SelectCharacter\ndrawn: [Amethyst] \"Amethyst\" \"Select\" \"Next\" \"Previous\"\n", Play.run("MainMenu", "click 640 270", "wait 0.1"));
	}

	[Fact]
	public void quitQuits() {
		// 640 486 is Quit. The Start Game click that follows must add nothing after the quit line.
		Assert.EndsWith("quit\n", Play.run("MainMenu", "click 640 486", "click 640 270"));
	}

	[Fact]
	public void onScreenButtonsToggleBothWaysInPlayerPrefs() {
		int after1 = -1;
		string o = Play.run("MainMenu", "click 640 630", (System.Action)(() => after1 = PlayerPrefs.GetInt("OnScreenButtons", -1)), "click 640 630");
		Assert.Equal(1, after1);
		Assert.Equal(0, PlayerPrefs.GetInt("OnScreenButtons", -1));
		Assert.Contains("\"On-screen buttons are [ON]\"\ndrawn: [backgroundFiller] \"Start Game\" \"How To Play\" \"Quit\" \"On-screen buttons are [OFF]\"", o);
	}

	[Fact]
	public void guidePagesForwardAndBackAndStopsAtBothEnds() {
		System.Collections.Generic.List<object> steps = new System.Collections.Generic.List<object> {"click 640 378"};
		// Nine Next clicks must reach the last page and nine Previous clicks the first, with
		// clicks past either end doing nothing.
		for (int i = 0; i < 9; i++) {
			steps.Add("click 1100 680");
		}
		steps.Add("screen");
		for (int i = 0; i < 9; i++) {
			steps.Add("click 100 680");
		}
		steps.Add("screen");
		steps.Add("click 1100 30");
		string o = Play.run("MainMenu", steps.ToArray());
		Assert.Contains("[howToPlay4]", o);
		Assert.Contains("And that's it!", Play.screen(o, 1));
		Assert.DoesNotContain("\"Next\"", Play.screen(o, 1));
		Assert.Contains("\"Previous\"", Play.screen(o, 1));
		Assert.Contains("Be aware that this is an early release", Play.screen(o, 2));
		Assert.DoesNotContain("\"Previous\"", Play.screen(o, 2));
		Assert.Contains("\"Next\"", Play.screen(o, 2));
		Assert.EndsWith("drawn: [backgroundFiller] \"Start Game\" \"How To Play\" \"Quit\" \"On-screen buttons are [OFF]\"\n", o);
	}

	[Fact]
	public void selectWrapsBothWaysAndStoresTheShownFighter() {
		// 100 648 is Previous and 1100 648 is Next: two Previous clicks from Amethyst, then two
		// Next clicks back, then Select at 1100 360, then a Next that must change nothing.
		string o = Play.run("SelectCharacter", "click 100 648", "click 100 648", "click 1100 648", "click 1100 648", "click 1100 360", "click 1100 648", "wait 1.8", "screen", "wait 0.3");
		Assert.Contains("drawn: [Tank] \"Tank\"", o);
		Assert.Contains("drawn: [SPWBP] \"SPWBP\"", o);
		Assert.Contains("drawn: [Amethyst] \"Amethyst\"", o);
		Assert.Equal("Amethyst", GameSettings.selectedCharacter);
		// Next is dead after Select, and Game loads once the fade is over
		Assert.DoesNotContain("[Lucia]", o);
		Assert.True(o.IndexOf("screen:") < o.IndexOf("scene Game"));
	}
}
