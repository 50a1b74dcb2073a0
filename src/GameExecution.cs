/*
 * Tracks one round's health, scores, slider and timer for both players, draws the HUD that fits
 * the chosen rules, and reports when the round is decided. GameFlow calls activate to start a
 * round, playerHit to apply damage, checkIfRoundOver every frame and resetGame between rounds;
 * Update and OnGUI do nothing while inactive. Damage is scaled by difficulty and ignored for a
 * player hit within the last 0.2 s, and each damage value feeds health, the opponent's score and
 * the slider at once.
 */
using UnityEngine;

public class GameExecution : MonoBehaviour {

	public GameFlow gameFlow;
	
	public GUIStyle playerAnavnStyle;
	public GUIStyle playerBnavnStyle;
	public GUIStyle countdownStyle;
	
	public Texture2D sliderRamme;
	public Texture2D sliderInnhold;
	public Texture2D healthBar;
	
	
	/// <summary>
	/// Health starts at 100 and playerHit clamps it at 0.
	/// </summary>
	private float playerAhealth;
	private float playerBhealth;
	
	/// <summary>
	/// Ranges from -100 to 100; positive values mean player A has taken more damage.
	/// </summary>
	private float sliderPosition;
	
	private int playerAscore;
	private int playerBscore;
	
	private Rect playerAnavn;
	private Rect playerBnavn;
	private Rect sliderBarRamme;
	private Rect sliderBarInnhold;
	private Rect playerAhealthBar;
	private Rect playerBhealthBar;
	private Rect playerAscoreR;
	private Rect playerBscoreR;
	private Rect countdownTimer;
	
	private Color sliderBarRammeColor = new Color(0.1f,0.1f,0.1f,0.20f);
	private Color sliderBarInnholdColor = new Color(1.0f,1.0f,0.5f,0.50f);
	private Color healthBarColor = new Color(1.0f,0.0f,0.0f,0.50f);
	
	private float countdown;
	
	private bool active;
	
	/// <summary>
	/// Seconds since each player last took damage; Update increases them and playerHit sets them
	/// back to zero when damage lands.
	/// </summary>
	private float playerAhitTimer;
	private float playerBhitTimer;
	
	
	// Use this for initialization
	void Start () {
		playerAnavn = new Rect(Screen.width * 0.3f,Screen.height * 0.1f,Screen.width * 0.15f,Screen.height * 0.1f);
		playerBnavn = new Rect(Screen.width * 0.55f,Screen.height * 0.1f,Screen.width * 0.15f,Screen.height * 0.1f);
		
		playerAnavnStyle.fontSize = (int)(Screen.height * 0.05f);
		playerBnavnStyle.fontSize = (int)(Screen.height * 0.05f);
		
		sliderBarRamme = new Rect(Screen.width * 0.3f, Screen.height * 0.15f, Screen.width * 0.4f, Screen.height *0.05f);
		// The fill starts at the bar's center with zero width; showSlider sets the width from
		// sliderPosition, so the width is negative whenever the position is.
		sliderBarInnhold = new Rect(Screen.width * 0.5f, Screen.height * 0.15f + 1.0f, 0.0f, (Screen.height * 0.05f) - 2.0f);
		
		// showHealthBars sets x and width on every draw.
		playerAhealthBar = new Rect(0.0f, Screen.height * 0.15f, 0.0f, Screen.height * 0.05f);
		playerBhealthBar = new Rect(0.0f, Screen.height * 0.15f, 0.0f, Screen.height * 0.05f);
		
		playerAscoreR = new Rect(Screen.width * 0.3f, Screen.height * 0.15f,Screen.width * 0.15f,Screen.height * 0.05f);
		playerBscoreR = new Rect(Screen.width * 0.55f, Screen.height * 0.15f,Screen.width * 0.15f,Screen.height * 0.05f);
		
		countdownTimer = new Rect(Screen.width * 0.4f, 0.0f, Screen.width * 0.2f, Screen.height * 0.1f);
		countdownStyle.fontSize = (int)(Screen.height * 0.07f);
	}
	
	void Update() {
	
		if (!active)
			return;
		
		playerAhitTimer += Time.deltaTime;
		playerBhitTimer += Time.deltaTime;
		
		// The timer runs only under highest-score rules and snaps to -1 once it drops below zero,
		// so showCountdown displays (int)(-1) + 1 = 0.
		if (gameFlow.gameSettings.gameRules == GameRules.HIGHEST_SCORE) {
			countdown -= Time.deltaTime;
			
			if (countdown < 0.0f)
				countdown = -1.0f;
		}
	}
	
	void OnGUI() {
		
		// Drawing only on the Repaint event keeps the labels from being drawn again on layout and
		// input passes.
		if (!active || Event.current.type != EventType.Repaint)
			return;
		
		GUI.Label(playerAnavn,gameFlow.gameSettings.playerA.name,playerAnavnStyle);
		GUI.Label(playerBnavn,gameFlow.gameSettings.playerB.name,playerBnavnStyle);
		
		if (gameFlow.gameSettings.gameRules == GameRules.BEST_OF_3 || gameFlow.gameSettings.gameRules == GameRules.BEST_OF_5) {
			showHealthBars();
		} else if (gameFlow.gameSettings.gameRules == GameRules.SLIDER_FIGHT) {
			showSlider();
		} else if (gameFlow.gameSettings.gameRules == GameRules.HIGHEST_SCORE) {
			showScore();
			showCountdown();
		}
	}
	
	public void activate() {
		
		active = true;
		
		playerAhealth = 100.0f;
		playerBhealth = 100.0f;
		
		playerAscore = 0;
		playerBscore = 0;
		
		sliderPosition = 0.0f;
		
		countdown = 90.0f;
		
	}
	
	public bool gameIsRunning() {
		return active;
	}
	
	/// <summary>
	/// playerAdamage is damage dealt to A. With normal difficulty and fresh timers, A taking 5
	/// gives A 95 health, adds 500 to B's score and moves the slider to +5.
	/// </summary>
	public void playerHit(float playerAdamage, float playerBdamage) {
		
		float damageA;
		float damageB;
		
		// Easy scales damage to A by 0.9 and to B by 1.1, and hard does the reverse: a hit of 10
		// on A becomes 9 on easy and 11 on hard.
		if (gameFlow.gameSettings.gameDifficulty == GameDifficulty.EASY) {
			damageA = playerAdamage * 0.90f;
			damageB = playerBdamage * 1.10f;
		} else if (gameFlow.gameSettings.gameDifficulty == GameDifficulty.HARD) {
			damageA = playerAdamage * 1.10f;
			damageB = playerBdamage * 0.90f;
		} else {
			damageA = playerAdamage;
			damageB = playerBdamage;
		}
		
		// A player hit again within 0.2 s takes nothing, and because the damage is zeroed here,
		// that ignored hit does not restart the timer.
		if (playerAhitTimer < 0.2f)
			damageA = 0.0f;
		
		if (playerBhitTimer < 0.2f)
			damageB = 0.0f;

		if (damageA > 0.0f)
			playerAhitTimer = 0.0f;
		if (damageB > 0.0f)
			playerBhitTimer = 0.0f;
		
		playerAhealth -= damageA;
		playerBhealth -= damageB;
		
		// Each score grows by the damage dealt to the opponent times 100, truncated: 2.5 damage
		// adds 250.
		playerAscore += (int)(damageB * 100);
		playerBscore += (int)(damageA * 100);
		
		// Damage to A pushes the slider up and damage to B pushes it down, so equal hits cancel
		// out.
		sliderPosition += damageA;
		sliderPosition -= damageB;
		
		if (playerAhealth < 0.0f)
			playerAhealth = 0.0f;
		if (playerBhealth < 0.0f)
			playerBhealth = 0.0f;
		
		if (sliderPosition < -100.0f) 
			sliderPosition = -100.0f;
		else if (sliderPosition > 100.0f)
			sliderPosition = 100.0f;
	}
	
	private void showSlider() {
		// A full ±100 spans 0.2 screen widths, which is half the bar measured from the center: a
		// position of 50 on a 1000-px screen gives a 100-px fill.
		sliderBarInnhold.width = Screen.width * 0.2f / 100.0f * sliderPosition;
		
		GUI.color = sliderBarRammeColor;
		GUI.DrawTexture(sliderBarRamme,sliderRamme);
		GUI.color = sliderBarInnholdColor;
		GUI.DrawTexture(sliderBarInnhold,sliderInnhold);
	}
	
	private void showHealthBars() {
		playerAhealthBar.x = Screen.width * 0.30f;
		playerAhealthBar.width = (playerAhealth / 100.0f * (Screen.width * 0.15f));
		
		// B's bar grows leftward from 70% of the screen width: 60 health on a 1000-px screen gives
		// x = 700 - 90 = 610 and width 90.
		playerBhealthBar.x = (Screen.width * 0.70f) - (playerBhealth / 100.0f * (Screen.width * 0.15f));
		playerBhealthBar.width = (Screen.width * 0.70f) - playerBhealthBar.x;
		
		GUI.color = healthBarColor;
		GUI.DrawTexture(playerAhealthBar,healthBar);
		GUI.DrawTexture(playerBhealthBar,healthBar);
	}
	
	private void showScore() {
		GUI.Label(playerAscoreR,string.Empty+playerAscore,playerAnavnStyle);
		GUI.Label(playerBscoreR,string.Empty+playerBscore,playerBnavnStyle);
	}
	
	private void showCountdown() {
		// Shows whole seconds rounded up, so 89.3 remaining shows 90.
		int c = (int)countdown + 1;
		
		GUI.Label(countdownTimer,string.Empty+c,countdownStyle);
	}
	
	/// <summary>
	/// Each rule set has its own end condition; in best-of rounds a draw comes only when both
	/// health values reach 0.
	/// </summary>
	public roundResult checkIfRoundOver() {
		GameRules gr = gameFlow.gameSettings.gameRules;
		if (gr == GameRules.BEST_OF_3 || gr == GameRules.BEST_OF_5) {
			if (playerAhealth <= 0.0f || playerBhealth <= 0.0f) {
				if (playerAhealth <= 0.0f && playerBhealth <= 0.0f)
					return roundResult.DRAW;
				else if (playerAhealth <= 0.0f)
					return roundResult.PLAYER_B_WINS;
				else
					return roundResult.PLAYER_A_WINS;
			}
		}
		
		if (gr == GameRules.HIGHEST_SCORE) {
			if (countdown <= 0.0f) {
				if (playerAscore == playerBscore)
					return roundResult.DRAW;
				if (playerAscore > playerBscore)
					return roundResult.PLAYER_A_WINS;
				else
					return roundResult.PLAYER_B_WINS;
			}
		}
		
		if (gr == GameRules.SLIDER_FIGHT) {
			// At -100, B has taken 100 more damage than A, so A wins.
			if (sliderPosition <= -100.0f || sliderPosition >= 100.0f) {
				if (sliderPosition <= -100.0f)
					return roundResult.PLAYER_A_WINS;
				else
					return roundResult.PLAYER_B_WINS;
			}
		}
		
		return roundResult.NOT_OVER;
	}
	
	/// <summary>
	/// Unlike activate, this leaves active false, so the timers and HUD pause until the next
	/// activate.
	/// </summary>
	public void resetGame() {
		playerAhealth = 100.0f;
		playerBhealth = 100.0f;
		sliderPosition = 0.0f;
		
		playerAscore = 0;
		playerBscore = 0;
		
		countdown = 90.0f;
		
		active = false;
	}
}
