/*
 * Shows the two fighters' VS images facing each other, with "VS" and "loading..." text, while
 * active. activate loads both images from the GameSettings players and restarts the timer, which
 * Update advances. isFinished reports when timeLimit has elapsed, and deactivate hides the screen
 * and drops the textures.
 */
using UnityEngine;

public class VSscreen : MonoBehaviour {

	public GUIStyle vsStyle;
	public GUIStyle loadingStyle;

	public GameFlow gameFlow;

	public float timeLimit = 5f;
	
	bool active;
	
	Rect rectLoading;
	Rect rectVS;
	Rect rectA;
	Rect rectB;
	
	Texture texA;
	Texture texB;
	
	float tidBrukt;
	
	// Use this for initialization
	void Start () {
		
		
		// Both images are squares half the screen width wide, aligned to the bottom edge.
		rectA = new Rect(0f,Screen.height-Screen.width/2,Screen.width/2,Screen.width/2);
		// The negative width draws B mirrored, from the right edge leftward, so it faces A.
		rectB = new Rect(Screen.width,Screen.height-Screen.width/2,-(Screen.width/2),Screen.width/2);
		rectVS = new Rect(Screen.width*0.4f,Screen.height*0.25f,Screen.width*0.2f,Screen.height*0.2f);
		rectLoading = new Rect(0f,Screen.height*0.9f,Screen.width,Screen.height*0.1f);
		
		vsStyle.fontSize = (int)(Screen.height*0.2f);
		loadingStyle.fontSize = (int)(Screen.height*0.08f);
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (active)
		{ 
			tidBrukt += Time.deltaTime;
		}
		
	}
	
	void OnGUI()
	{
		
		if (active == false)
			return;
		
		GUI.DrawTexture(rectA, texA);
		GUI.DrawTexture(rectB, texB);
		GUI.Label(rectVS, "VS", vsStyle);
		GUI.Label(rectLoading, "loading...", loadingStyle);
		
	}
	
	public void activate()
	{
		active = true;
		tidBrukt = 0f;

		texA = AssetLoader.loadCharacterVSscreen(gameFlow.gameSettings.playerA.vsScreenBilde);
		texB = AssetLoader.loadCharacterVSscreen(gameFlow.gameSettings.playerB.vsScreenBilde);
	}
	
	public void deactivate()
	{
		active = false;

		texA = null;
		texB = null;
	}
	
	public bool isFinished()
	{
		// Active state is not checked here. After deactivate, tidBrukt keeps its value until the
		// next activate resets it.
		if (tidBrukt >= timeLimit)
			return true;
		
		return false;
	}
	
}
