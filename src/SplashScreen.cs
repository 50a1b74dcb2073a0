/*
 * Shows an image on a black screen and loads the scene named in nesteScene once tid seconds have
 * passed.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

	public Texture bilde;
	public Texture blackFiller;
	public float tid = 4;
	public string nesteScene;

	private float tidBrukt;

	// Update is called once per frame
	void Update () {
		// Elapsed time adds up each frame; with tid 4 the load starts on the first frame at or
		// past 4 seconds.
		tidBrukt += Time.deltaTime;

		if(tidBrukt >= tid) {
			Application.LoadLevel(nesteScene);
		}
	}

	void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackFiller);
		GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.37f, Screen.width * 0.4f, Screen.height * 0.266f), bilde);
	}
}
