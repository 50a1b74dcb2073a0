/*
 * Shows a nine-page tutorial over a full-screen background while aktiv is set, with Next, Previous
 * and Main Menu areas that move between pages 0 and 8. Text pages and screenshot pages are chosen
 * by page number. The Main Menu area clears aktiv, which lets MainMenu take over drawing again.
 * All sizes come from the screen size read once in Start.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour {

	public Texture howToPlay1;
	public Texture howToPlay2;
	public Texture howToPlay3;
	public Texture howToPlay4;

	public GUIStyle tekstStyle;
	public GUIStyle tekstButtonStyle;

	public Texture backgroundFiller;

	public bool aktiv;

	/// <summary>
	/// Current page index, kept between 0 and 8 by the Next and Previous handlers; it starts at 0
	/// and is reset to 0 on leaving.
	/// </summary>
	private int page;

	private Rect next;
	private Rect previous;
	private Rect mainMenu;

	// Use this for initialization
	void Start () {
		// Font sizes follow screen height and are truncated to int, so a 1080-pixel-high screen
		// gives 43 for text and 64 for buttons.
		tekstStyle.fontSize = (int)(Screen.height * 0.04f);
		tekstButtonStyle.fontSize = (int)(Screen.height * 0.06f);

		// Each area is a fifth of the width by a tenth of the height: Next bottom right, Previous
		// bottom left, Main Menu top right. They are fixed here, so a later resolution change is
		// not reflected.
		next = new Rect(Screen.width*0.8f, Screen.height*0.9f, Screen.width *0.2f, Screen.height * 0.1f);
		previous = new Rect(0, Screen.height*0.9f, Screen.width *0.2f, Screen.height * 0.1f);
		mainMenu = new Rect(Screen.width*0.8f, 0, Screen.width *0.2f, Screen.height * 0.1f);
	}
	
	void OnGUI () {

		if(!aktiv) {
			return;
		}

		// The background is drawn first so the page content sits on top of it.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundFiller);

		switch(page) {
		case 0:
			visSide0();
			break;
		case 1:
			visSide1();
			break;
		case 2:
			visSide2();
			break;
		case 3:
			visScreenshots();
			break;
		case 4:
			visScreenshots();
			break;
		case 5:
			visScreenshots();
			break;
		case 6:
			visSide6();
			break;
		case 7:
			visScreenshots();
			break;
		case 8:
			visSide8();
			break;
		}

		// Labels are drawn before the matching invisible buttons, with the same page bounds, so
		// the visible text and its clickable area appear together.
		if(page < 8) {
			GUI.Label(next, "Next", tekstButtonStyle);
		}
		if(page > 0) {
			GUI.Label(previous, "Previous", tekstButtonStyle);
		}
		GUI.Label(mainMenu, "Main Menu", tekstButtonStyle);

		if(page < 8) {
			if(GUI.Button(next, string.Empty, GUIStyle.none)) {
				page++;
			}
		}
		if(page > 0) {
			if(GUI.Button(previous, string.Empty, GUIStyle.none)) {
				if(page > 0) {
					page--;		
				}
			}
		}

		// Leaving resets to the first page so the tutorial starts over the next time it opens.
		if(GUI.Button(mainMenu, string.Empty, GUIStyle.none)) {
			page = 0;
			aktiv = false;
		}
	}

	private void visSide0 () {
		// Text pages use the middle 60 percent of the screen in both directions, leaving the edges
		// free for the navigation areas.
		Rect a = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		string tekst = "Be aware that this is an early release version of BHU. It is fully playable but it's not complete.";
		tekst += " The game will receive several updates in the future.\n\n";
		tekst += "To get started simply select Start game at the main menu. This will let you pick a character to use and set you up against a random opponent. Note that in this early release version there is no tournament or other game modes, there is just a single match again a random opponent. Future updates will add support for more modes such as a tournament.\n\n";
		tekst += "Touch the Next button to proceed.";
		GUI.Label(a, tekst, tekstStyle);
	}

	private void visSide1 () {
		Rect a = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		string tekst = "When you've selected your character you will get to choose the game rules.\n\nBest of 3 and Best of 5 means you'll fight either three or five rounds against your opponent and the winner being whoever won the most rounds.\n\n";
		tekst += "In Slider Fight there is a slider at the top of the screen. When you land a hit on your opponent it moves to the left and when your opponent lands a hit it moves to the right. When it reaches either the left or right edge the match is over.\n\n";
		tekst += "In highest score you get points everytime you hit your opponent. At the end of the match, after 90 seconds, the winner is the one with the highest score.";
		GUI.Label(a, tekst, tekstStyle);
	}

	private void visSide2 () {
		Rect a = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		string tekst = "On the next few pages we'll show you some screenshots from the game with explanations on what the different things stand for and how to control your character.";
		GUI.Label(a, tekst, tekstStyle);
	}

	private void visScreenshots () {
		// A square as tall as the screen, centred horizontally: on 1920 by 1080 it starts at x 420
		// and covers the full height.
		Rect a = new Rect(Screen.width*0.5f - Screen.height*0.5f, 0, Screen.height, Screen.height);

		// Page 6 is a text page, so only 3, 4, 5 and 7 map to the four textures.
		if(page == 3) {
			GUI.DrawTexture(a, howToPlay1);
		} else if (page == 4) {
			GUI.DrawTexture(a, howToPlay2);
		} else if (page == 5) {
			GUI.DrawTexture(a, howToPlay3);
		} else if (page == 7) {
			GUI.DrawTexture(a, howToPlay4);
		}
	}

	private void visSide6 () {
		Rect a = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		string tekst = "Controlling your character can be done by either using on-screen buttons or touching specific parts of the screen. On the next page you will see these areas marked.\n\n";
		tekst += "In order to enable on-screen buttons simply select that option at the main menu. And they work as follows:\n\nL = Move Left, R = Move Right, P = Punch, K = Kick\n\n";
		tekst += "By swiping your finger downwards your character can duck to avoid attacks.";
		GUI.Label(a, tekst, tekstStyle);
	}

	private void visSide8 () {
		Rect a = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		string tekst = "And that's it! Touch the Main Menu button to go back and start the game.";
		GUI.Label(a, tekst, tekstStyle);
	}

}
