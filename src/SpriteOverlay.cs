/*
 * Draws one texture at its own pixel size, resting on the screen's bottom, at left, right or
 * centre. hideSprite clears it, so OnGUI draws nothing.
 */
using UnityEngine;

// Viser en figur foran siden, staaende paa bunnen av skjermen
public class SpriteOverlay : MonoBehaviour {

	private Texture sprite;
	private PageAnchor anchor;

	void OnGUI () {
		if (sprite == null) {
			return;
		}

		float x = 0;
		if (anchor == PageAnchor.RIGHT) {
			x = Screen.width - sprite.width;
		} else if (anchor == PageAnchor.CENTER) {
			// For a 400-wide sprite on a 1280-wide screen, x is 440.
			x = (Screen.width - sprite.width) / 2;
		}
		GUI.DrawTexture(new Rect(x, Screen.height - sprite.height, sprite.width, sprite.height), sprite);
	}

	public void visSprite(Texture t, PageAnchor a) {
		sprite = t;
		anchor = a;
	}

	public void hideSprite() {
		sprite = null;
	}
}
