/*
 * Runs a match as a chain of one-way flags checked in Update: wait until OnGUI has set difficulty
 * and rules, show the versus screen, wait for AssetLoader's queue to empty, spawn both players,
 * wait for them to initialize, play the countdown, then start GameExecution, input and the AI. The
 * default value of each enum means that choice has not been made yet. Start instantiates the
 * selected character as player A and a random other character as player B. Once GameExecution
 * reports a result, the result is shown, the win is counted, and the game either loads the main
 * menu or resets for the next round.
 */
using UnityEngine;
using System;

public class GameFlow : MonoBehaviour {
	
	public GameSettings gameSettings;
	
	
	public GameExecution gameExecution;
	public ShowRoundResult showRoundResult;
	public SelectDifficulty selectDifficulty;
	public SelectRules selectRules;
	public VSscreen vsScreen;
	public GameBackground gameBackground;
	
	public CollisionDetector collisionDetector;
	public MachineInput mInput;
	public Countdown countdown;
	
	/// <summary>
	/// Created at run time by spawnAIplayer and spawnHumanPlayer and null before that.
	/// </summary>
	private AIPlayer aiPlayer;
	private HumanPlayer humanPlayer;
	
	/// <summary>
	/// vsScreenShown, vsScreenDone and allDataLoaded are only ever set to true; gameRunning is
	/// cleared again by resetNextRound.
	/// </summary>
	private bool vsScreenShown = false;
	private bool vsScreenDone = false;
	private bool allDataLoaded = false;
	private bool gameRunning = false;
	
	// Use this for initialization
	void Start () {
		
		// velgMotstandere compares candidates against player A's name, so player A must be created
		// first.
		gameSettings.playerA = (CharacterSM)Instantiate(loadSelectedCharacter());
		
		velgMotstandere();
		
		gameSettings.playerB = (CharacterSM)Instantiate(gameSettings.opponentList[0]);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (gameSettings.gameDifficulty != default(GameDifficulty) && gameSettings.gameRules != default(GameRules) && !vsScreenShown) {
			vsScreenShown = true;
			vsScreen.activate();
		} else if (vsScreenShown && !vsScreenDone && vsScreen.isFinished()) {
			vsScreenDone = true;
		}
		
		// While frame assets are still queued, this branch does nothing and the spawn step waits.
		if (vsScreenDone && !AssetLoader.isFinished()) {
			
		} else if (vsScreenDone && AssetLoader.isFinished() && !allDataLoaded) {
			
			// Players are spawned only after every queued frame asset has been loaded, and
			// allDataLoaded makes this run once.
			vsScreen.deactivate();
			
			gameBackground.loadBackground("DarkStreet");
			
			spawnAIplayer();
			spawnHumanPlayer();
			allDataLoaded = true;
		}
		
		// Spawned players may take several frames to initialize, so this check repeats each frame
		// until both report ready.
		if (!gameRunning && allDataLoaded && aiPlayer != null && aiPlayer.isInitialized() && humanPlayer != null && humanPlayer.isInitialized()) {

			gameBackground.activate();
			humanPlayer.activate();
			aiPlayer.activate();
			
			// The AI is pointed at the human player's character, mI and ca.
			aiPlayer.setEnemy(humanPlayer.character,humanPlayer.mI,humanPlayer.ca);
			aiPlayer.setDifficulty(gameSettings.gameDifficulty);
			
			countdown.activate();
			
			gameRunning = true;
		}

		// Starts the round once the countdown's digits have faded; gameIsRunning keeps this from
		// running again mid-round.
		if (gameRunning && countdown.isFinished() && !gameExecution.gameIsRunning()) {
			gameExecution.activate();
			mInput.activate();
			aiPlayer.startAI();
		}
		
		// These three checks share one result: the first frame starts the result display and
		// counts the win, the frames after that play end animations, and once the display finishes
		// the match either ends or resets.
		if (gameExecution.gameIsRunning() && (gameExecution.checkIfRoundOver() != roundResult.NOT_OVER) && !showRoundResult.isActive()) {
			roundOver();
		}
		
		if (gameExecution.gameIsRunning() && (gameExecution.checkIfRoundOver() != roundResult.NOT_OVER) && showRoundResult.isActive() && !showRoundResult.isFinished()) {
			roundOverAnimation();
		}
		
		if (gameExecution.gameIsRunning() && (gameExecution.checkIfRoundOver() != roundResult.NOT_OVER) && showRoundResult.isFinished()) {
			
			// Score and slider rules end after one round; best-of-3 needs 2 wins and best-of-5
			// needs 3.
			if (gameSettings.gameRules == GameRules.HIGHEST_SCORE || gameSettings.gameRules == GameRules.SLIDER_FIGHT) {
				Application.LoadLevel("MainMenu");
			} else if (gameSettings.gameRules == GameRules.BEST_OF_3 && ((gameSettings.playerAwins >= 2) || (gameSettings.playerBwins >= 2))) {
				Application.LoadLevel("MainMenu");
			} else if (gameSettings.gameRules == GameRules.BEST_OF_5 && ((gameSettings.playerAwins >= 3) || (gameSettings.playerBwins >= 3))) {
				Application.LoadLevel("MainMenu");
			} else {
				resetNextRound();	
			}
			
			showRoundResult.deactivate();
		}
	}
	
	void OnGUI() {
		// Difficulty is asked for first and rules only after it is set.
		if (gameSettings.gameDifficulty == default(GameDifficulty)) {
			selectDifficulty.selectDifficulty();
		} else if (gameSettings.gameRules == default(GameRules)) {
			selectRules.selectRules();
		}
	}
	
	/// <summary>
	/// Picks one random opponent whose name differs from player A's. Each draw clears the chosen
	/// slot, so an already-cleared slot or the rejected player A leads to another draw until a
	/// usable character comes up; only opponentList[0] is filled.
	/// </summary>
	private void velgMotstandere() {
		CharacterSM[] cs = new CharacterSM[12];
		
		cs[0] = gameSettings.Amethyst;
		cs[1] = gameSettings.Lucia;
		cs[2] = gameSettings.Luna;
		cs[3] = gameSettings.Maeve;
		cs[4] = gameSettings.Petunia;
		cs[5] = gameSettings.Red;
		cs[6] = gameSettings.Selene;
		cs[7] = gameSettings.SheMan;
		cs[8] = gameSettings.Shirin;
		cs[9] = gameSettings.Skeletina;
		cs[10] = gameSettings.SPWBP;
		cs[11] = gameSettings.Tank;
		
		for (int i = 0; i < 1; i++) {
			CharacterSM opponent = null;
			
			System.Random rand = new System.Random();
			
			do {
				int index = rand.Next(cs.Length);
				opponent = cs[index];
				
				if (opponent != null && string.Compare(opponent.name,gameSettings.playerA.name) == 0) {
					opponent = null;
					cs[index] = null;
				} else if (opponent != null) {
					cs[index] = null;
				}
				
			} while (opponent == null);
			
			gameSettings.opponentList[i] = opponent;
		}
	}
	
	private void spawnAIplayer() {
		GameObject go = new GameObject();
		// The component is added by its type name and then fetched again to get a typed reference.
		go.AddComponent("AIPlayer");
		
		aiPlayer = (AIPlayer)go.GetComponent("AIPlayer");
		aiPlayer.background = gameBackground;
		aiPlayer.character = gameSettings.playerB;
		aiPlayer.collisionDetector = collisionDetector;
	}
	
	private void spawnHumanPlayer() {
		GameObject go = new GameObject();
		go.AddComponent("HumanPlayer");
		
		humanPlayer = (HumanPlayer)go.GetComponent("HumanPlayer");
		humanPlayer.background = gameBackground;
		humanPlayer.character = gameSettings.playerA;
		humanPlayer.mInput = mInput;
		humanPlayer.collisionDetector = collisionDetector;
	}
	
	/// <summary>
	/// Wins are counted on gameSettings, so they carry over after resetNextRound clears the round
	/// state.
	/// </summary>
	private void roundOver() {
		roundResult r = gameExecution.checkIfRoundOver();
		
		showRoundResult.activate(r);
		
		if (r == roundResult.PLAYER_A_WINS) {
			gameSettings.playerAwins++;
		} else if (r == roundResult.PLAYER_B_WINS) {
			gameSettings.playerBwins++;
		}
	}
	
	/// <summary>
	/// This runs every frame while the result is showing, so the knockdown and victory calls
	/// repeat.
	/// </summary>
	private void roundOverAnimation() {
		roundResult r = gameExecution.checkIfRoundOver();

		if (r == roundResult.PLAYER_A_WINS) {
			aiPlayer.playKnockdownAnimation();
		} else if (r == roundResult.PLAYER_B_WINS) {
			humanPlayer.mI.goToState(humanPlayer.character.knockdownStanding);
		} else if (r == roundResult.DRAW) {
			aiPlayer.playKnockdownAnimation();
			humanPlayer.mI.goToState(humanPlayer.character.knockdownStanding);
		}
		
		// Player A's victory state starts only once its current state is standingIdle.
		if (r == roundResult.PLAYER_A_WINS && humanPlayer.mI.mState == humanPlayer.character.standingIdle)
			humanPlayer.mI.goToState(humanPlayer.character.victory);
		else if (r == roundResult.PLAYER_B_WINS)
			aiPlayer.playVictoryAnimation();
	}
	
	/// <summary>
	/// Clearing gameRunning makes Update activate the players and replay the countdown, and input
	/// stays off until the countdown ends and restarts it.
	/// </summary>
	private void resetNextRound() {
		gameExecution.resetGame();
		humanPlayer.reset();
		aiPlayer.reset();
		mInput.deactivate();
		gameRunning = false;
	}
	
	/// <summary>
	/// The match is exact and case-sensitive; an unknown name logs an error and returns null.
	/// </summary>
	private CharacterSM loadSelectedCharacter() {
		if (string.Compare(GameSettings.selectedCharacter,"Amethyst",false) == 0) {
			return gameSettings.Amethyst;
		} else if (string.Compare(GameSettings.selectedCharacter,"Lucia",false) == 0) {
			return gameSettings.Lucia;
		} else if (string.Compare(GameSettings.selectedCharacter,"Luna",false) == 0) {
			return gameSettings.Luna;
		} else if (string.Compare(GameSettings.selectedCharacter,"Maeve",false) == 0) {
			return gameSettings.Maeve;
		} else if (string.Compare(GameSettings.selectedCharacter,"Petunia",false) == 0) {
			return gameSettings.Petunia;
		} else if (string.Compare(GameSettings.selectedCharacter,"Red",false) == 0) {
			return gameSettings.Red;
		} else if (string.Compare(GameSettings.selectedCharacter,"Selene",false) == 0) {
			return gameSettings.Selene;
		} else if (string.Compare(GameSettings.selectedCharacter,"SheMan",false) == 0) {
			return gameSettings.SheMan;
		} else if (string.Compare(GameSettings.selectedCharacter,"Shirin",false) == 0) {
			return gameSettings.Shirin;
		} else if (string.Compare(GameSettings.selectedCharacter,"Skeletina",false) == 0) {
			return gameSettings.Skeletina;
		} else if (string.Compare(GameSettings.selectedCharacter,"SPWBP",false) == 0) {
			return gameSettings.SPWBP;
		} else if (string.Compare(GameSettings.selectedCharacter,"Tank",false) == 0) {
			return gameSettings.Tank;
		}
		print("Error! Ugyldig character navn: " + GameSettings.selectedCharacter);
		return null;
	}
}
