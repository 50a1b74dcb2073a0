using UnityEngine;

public class ShowRoundResult : MonoBehaviour {

		public GameFlow gameFlow;
		public float tid = 5f;
		
		public GUIStyle textStyle;
		
		Rect textArea;
		bool aktiv;
		float tidBrukt;
		/// <summary>
		/// Set by activate; it stays at its default until the first activation.
		/// </summary>
		roundResult resultat;

		
		// Use this for initialization
		void Start () {
			textArea = new Rect(0f,Screen.height*0.2f,Screen.width,Screen.height*0.1f);
			textStyle.fontSize = (int)(Screen.height*0.08f);
		}
		
		// Update is called once per frame
		void Update () {
			if (aktiv)
			{ 
			tidBrukt += Time.deltaTime;
			}
		}
		
		void OnGUI()
		{
		// Nothing is drawn until activate is called; a rule outside the four handled below also
		// draws nothing.
		if (!aktiv)
			return;
		
		GameRules rules = gameFlow.gameSettings.gameRules;
		
		if ((rules == GameRules.HIGHEST_SCORE)||
		    (rules == GameRules.SLIDER_FIGHT))
		{
			resultNonBestOf();
		}
		else if ((rules == GameRules.BEST_OF_3)||
		          (rules == GameRules.BEST_OF_5))
		{
			resultBestOf();
		}
	
		}
		
		/// <summary>
		/// Restarts the display timer for every new round result.
		/// </summary>
		public void activate(roundResult r)
		{
			resultat = r;
			aktiv = true;
			tidBrukt = 0f;
		}
		
		public void deactivate()
		{
			aktiv = false;
		}
		
		public bool isFinished()
		{
			// Only true while active, so a deactivated screen never reports finished even after
			// its time ran out.
			if ((aktiv)&&(tidBrukt >= tid))
				return true;
			
			return false;
		}
		
		public bool isActive()
		{
			return aktiv;
		}
		
		void resultNonBestOf()
		{
			if (resultat == roundResult.DRAW)
			{ 
				GUI.Label(textArea, "It's a draw!", textStyle);
			} else if (resultat == roundResult.PLAYER_A_WINS)
			{ 
				string winner = gameFlow.gameSettings.playerA.name;
				GUI.Label(textArea, winner + " wins", textStyle);
			} else if (resultat == roundResult.PLAYER_B_WINS)
			{ 
				string winner = gameFlow.gameSettings.playerB.name;
				GUI.Label(textArea, winner + " wins", textStyle);
			}
		}
		
		void resultBestOf()
		{
		
			int playerAwins = gameFlow.gameSettings.playerAwins;
			int playerBwins = gameFlow.gameSettings.playerBwins;
			GameRules rules = gameFlow.gameSettings.gameRules;
			
			// sjekker om en av spillerene har vunnet kampen.
			// denne metoden er kun implementasjon for best of tre og fem.
			
			// vinneren er utledet fra hvor mye de har vunnet. Da dette ikke blir satt i gameFlow
			// blir det godt dekkende som feilsjekking
			if ((rules == GameRules.BEST_OF_3)&&(playerAwins >= 2)||
			    (rules == GameRules.BEST_OF_5)&&(playerAwins >= 3))
			{
				// player A has won the match
				string winner = gameFlow.gameSettings.playerA.name;
				GUI.Label(textArea, winner + " wins match" , textStyle);
				
			} else if ((rules == GameRules.BEST_OF_3)&&(playerBwins >= 2)||
			           (rules == GameRules.BEST_OF_5)&&(playerBwins >= 3))
			{
				// player B has won the match
				string winner = gameFlow.gameSettings.playerB.name;
				GUI.Label(textArea, winner + " wins match", textStyle);
				
			} else if (resultat == roundResult.DRAW)
			{ 
				GUI.Label(textArea, "It's a draw!", textStyle);
			} else 
			{ 
				
				// Any result that is neither a draw nor A winning is shown as a win for player B.
				string winner;
				
				if (resultat == roundResult.PLAYER_A_WINS)
				{
					winner = gameFlow.gameSettings.playerA.name;
				}
				else
				{
					winner = gameFlow.gameSettings.playerB.name;
				}
				
				GUI.Label(textArea, winner + " wins round", textStyle);
			}
		}
}
