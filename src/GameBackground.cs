using UnityEngine;

/// <summary>
/// The street the fight stands on: a page wider than the screen, drawn at screen height, that
/// scrolls to keep the player in view and stops at the page's edges.
/// </summary>
public class GameBackground : MonoBehaviour {

	// the background follows this animator
	public CharacterAnimator player;

	private Texture2D bilde;
	private bool aktiv = false;
	private float scroll;

	public void loadBackground(string navn) {
		bilde = AssetLoader.loadBackground(navn);
	}

	public void activate() {
		aktiv = true;
	}

	void Update () {
		if (player == null) {
			return;
		}

		// The player stands in the middle of the screen unless the page would end before the edge.
		scroll = player.positionX * pageWidth() - Screen.width / 2;
		if (scroll > pageWidth() - Screen.width) {
			scroll = pageWidth() - Screen.width;
		}
		if (scroll < 0) {
			scroll = 0;
		}
	}

	void OnGUI () {
		if (!aktiv || Event.current.type != EventType.Repaint) {
			return;
		}

		GUI.DrawTexture(new Rect(-scroll, 0, pageWidth(), Screen.height), bilde);
	}

	/// <summary>
	/// Screen x of a page position given as a fraction of the page's width.
	/// </summary>
	public int screenPosition(float x) {
		return (int)(x * pageWidth() - scroll);
	}

	private float pageWidth() {
		return bilde.width * Screen.height / (float)bilde.height;
	}
}
