/*
 * Holds a character's display name, versus-screen image name and the State nodes the game jumps to
 * for hits, knockdown, victory and basic movement; DeleteCharacter destroys its game object.
 */
using UnityEngine;

public class CharacterSM : MonoBehaviour {
    public string name;
    public string vsScreenBilde;
    public State knockbackHigh;
    public State knockbackMid;
    public State knockdownStanding;
    public State victory;
    public State hitHigh;
    public State hitMid;
    
    public State startState;
    public State standingIdle;
    public State walkForward;
    public State walkBackward;
    public State block;
    public State duckStart;
    public State duckEnd;
	
	public void DeleteCharacter()
	{
		Destroy(gameObject);
	}
}
