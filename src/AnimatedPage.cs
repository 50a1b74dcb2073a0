/*
 * Holds an array of pages, a frame rate and a repeat flag.
 */
using UnityEngine;

public class AnimatedPage : MonoBehaviour {

	public Page[] pages;
	public float fps;
	public bool repeat = true;
}
