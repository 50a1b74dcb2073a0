/*
 * Draws the main menu with Start, How To Play, Quit and an on-screen-buttons toggle, and hides
 * itself while the HowToPlay screen is active. The toggle is saved under the OnScreenButtons
 * preference that TouchButton reads when it starts.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Texture backgroundFiller;
	public HowToPlay htpScript;
	public GUIStyle tekstStyle;

	private Rect startGame;
	private Rect howToPlay;
	private Rect quitGame;
	private Rect onScreenButtons;

	private bool showOnScreenButtons;

	public bool aktiv = true;

	// Use this for initialization
	void Start () {
		// Rows are half the screen wide, 15 percent high and start a quarter of the width in from
		// the left.
		startGame = new Rect(Screen.width* 0.25f, Screen.height*0.3f, Screen.width * 0.5f, Screen.height*0.15f);
		howToPlay = new Rect(Screen.width* 0.25f, Screen.height*0.45f, Screen.width * 0.5f, Screen.height*0.15f);
		quitGame = new Rect(Screen.width* 0.25f, Screen.height*0.6f, Screen.width * 0.5f, Screen.height*0.15f);
		onScreenButtons = new Rect(Screen.width* 0.25f, Screen.height*0.8f, Screen.width * 0.5f, Screen.height*0.15f);

		// Any stored value other than 1, including no value at all, leaves the option off.
		if(PlayerPrefs.GetInt("OnScreenButtons", 0) == 1) {
			showOnScreenButtons = true;
		} else {
			showOnScreenButtons = false;
		}

		tekstStyle.fontSize = (int)(Screen.height * 0.08f);

	}
	
	void OnGUI () {
		// Once HowToPlay clears its own aktiv flag, the next pass falls through and the menu
		// switches itself back on.
		if(!aktiv && htpScript.aktiv) {
			return;
		}

		if(!aktiv){
			aktiv = true;
		}

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundFiller);

		GUI.Label(startGame, "Start Game", tekstStyle);
		GUI.Label(howToPlay, "How To Play", tekstStyle);
		GUI.Label(quitGame, "Quit", tekstStyle);

		if(showOnScreenButtons) {
			GUI.Label(onScreenButtons, "On-screen buttons are [ON]", tekstStyle);
		} else {
			GUI.Label(onScreenButtons, "On-screen buttons are [OFF]", tekstStyle);
		}

		if(GUI.Button(startGame, string.Empty, GUIStyle.none)) {
			Application.LoadLevel("SelectCharacter");
		}
		if(GUI.Button(howToPlay, string.Empty, GUIStyle.none)) {
			aktiv = false;
			htpScript.aktiv = true;
		}
		if(GUI.Button(quitGame, string.Empty, GUIStyle.none)) {
			Application.Quit();
		}
		// The preference is written at once, but buttons that have already started keep their
		// earlier setting, since TouchButton reads it only in Start.
		if(GUI.Button(onScreenButtons, string.Empty, GUIStyle.none)) {
			showOnScreenButtons = !showOnScreenButtons;
			if(showOnScreenButtons) {
				PlayerPrefs.SetInt("OnScreenButtons", 1);
			} else {
				PlayerPrefs.SetInt("OnScreenButtons", 0);
			}
		}
	}
}
