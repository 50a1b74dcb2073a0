using UnityEngine;

/*
 * DialogGUI draws the story's text boxes: an info box at the top of the screen, and a speaker's
 * box with a name at the bottom, placed by its anchor. A box that has been shown can be clicked.
 */
public class DialogGUI : MonoBehaviour {

	public Texture boksBilde;
	public GUIStyle tekstStyle;
	public GUIStyle navnStyle;

	// the box shown last
	private Rect boks;

	void Start () {
		tekstStyle.fontSize = (int)(Screen.height * 0.04f);
		navnStyle.fontSize = (int)(Screen.height * 0.05f);
	}

	public void visInfoBox(string tekst) {
		boks = new Rect(Screen.width * 0.1f, Screen.height * 0.05f, Screen.width * 0.8f, Screen.height * 0.2f);
		GUI.DrawTexture(boks, boksBilde);
		GUI.Label(boks, tekst, tekstStyle);
	}

	public void visTekstBox(string navn, string tekst, PageAnchor anchor) {
		float x = Screen.width * 0.25f;
		if (anchor == PageAnchor.LEFT) {
			x = 0;
		} else if (anchor == PageAnchor.RIGHT) {
			x = Screen.width * 0.5f;
		}
		boks = new Rect(x, Screen.height * 0.7f, Screen.width * 0.5f, Screen.height * 0.3f);
		GUI.DrawTexture(boks, boksBilde);
		GUI.Label(new Rect(boks.x, boks.y, boks.width, Screen.height * 0.07f), navn, navnStyle);
		GUI.Label(new Rect(boks.x, boks.y + Screen.height * 0.07f, boks.width, boks.height - Screen.height * 0.07f), tekst, tekstStyle);
	}

	// true when the box just shown is clicked
	public bool clickableTekstBox() {
		return GUI.Button(boks, string.Empty, GUIStyle.none);
	}
}
