/*
 * Holds the match setup that the menu and match scripts share: the chosen character name,
 * difficulty, rules, win counts for both players, the two fighters, and the character roster.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

	/// <summary>
	/// This field is static, so it is shared by every instance. SelectCharacter writes it before
	/// loading the "Game" scene.
	/// </summary>
	public static string selectedCharacter;
	public GameDifficulty gameDifficulty;
	public GameRules gameRules;
	public int playerAwins;
	public int playerBwins;
	public CharacterSM playerA;
	public CharacterSM playerB;
	
	public CharacterSM Amethyst;
	public CharacterSM Lucia;
	public CharacterSM Luna;
	public CharacterSM Maeve;
	public CharacterSM Petunia;
	public CharacterSM Red;
	public CharacterSM Selene;
	public CharacterSM SheMan;
	public CharacterSM Shirin;
	public CharacterSM Skeletina;
	public CharacterSM SPWBP;
	public CharacterSM Tank;
	public CharacterSM[] opponentList = new CharacterSM[11];

}
