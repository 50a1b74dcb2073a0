/*
 * Abstract frame source that animation components implement for indexed playback.
 */
using UnityEngine;

public abstract class AnimationI : MonoBehaviour {
	public abstract float getFps();
	public abstract int antallFrames();
	public abstract bool isLooped();
	public abstract AnimationFrame getFrame(int frame);
}
