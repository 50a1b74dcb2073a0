using UnityEngine;

/*
 * Fading draws a texture over the whole screen: a fade in goes from opaque to clear, a fade out
 * from clear to opaque.
 */
public class Fading : MonoBehaviour {

	public Texture fadeTexture;

	private float alpha = 0;
	private float alphaFrom;
	private float alphaTo;
	private float fadeTime;
	private float fadeTimeUsed;
	private bool fading = false;

	void Update () {
		if (!fading) {
			return;
		}

		fadeTimeUsed += Time.deltaTime;
		float t = fadeTimeUsed / fadeTime;
		if (t >= 1) {
			t = 1;
			fading = false;
		}
		alpha = alphaFrom + (alphaTo - alphaFrom) * t;
	}

	void OnGUI () {
		if (alpha <= 0) {
			return;
		}

		Color backup = GUI.color;
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		GUI.color = backup;
	}

	public void startFadeIn(float time) {
		startFade(1, 0, time);
	}

	public void startFadeOut(float time) {
		startFade(0, 1, time);
	}

	public bool isFading() {
		return fading;
	}

	private void startFade(float from, float to, float time) {
		alphaFrom = from;
		alphaTo = to;
		alpha = from;
		fadeTime = time;
		fadeTimeUsed = 0;
		fading = true;
	}
}
