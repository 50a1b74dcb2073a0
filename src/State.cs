/*
 * One node of a character's state graph: its animation, an input gate, the next State for each
 * input, hit or animation end, plus a hit type and attack damage.
 */
using UnityEngine;

public class State : MonoBehaviour {
    public AnimationI charAnim;
    public bool onlyAcceptInputAfterAnimationEnd;
    public State Punch;
    public State Kick;
	public State Block;
	public State Up;
	public State Down;
	public State Forward;
	public State Backward;
	public State SwipeLeft;
	public State SwipeRight;
	public State NoMatch;
    public State HitFace;
    public State HitHigh;
    public State HitMid;
    public State animationDone;
	public HitType hitType;
    public float attackDamage;
}
