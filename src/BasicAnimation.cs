/*
 * Start builds the frame list with one AnimationFrame per index, naming each frame AnimationName
 * plus a two-digit number, then optionally mirrors the list into a ping-pong sequence and reverses
 * it. Frame contents arrive later through AssetLoader.
 */
using UnityEngine;

public class BasicAnimation : AnimationI {
	
	public bool pingPong = false;
	public bool reverse = false;
	public float fps = 12;
	public bool repeat = true;
	public int frames = 0;
	public float horizontalMovement;
	
	public string AnimationPath;
	public string AnimationName;
	private AnimationFrame[] af;
	
	public void Start() {
		af = new AnimationFrame[frames];
		
		for(int i = 0; i < af.Length; i++) {
			string frameName = AnimationName;
			
			// Indices below 10 get a leading zero: with the name walk, frames are walk00 to
			// walk09, then walk10.
			if (i < 10)
				frameName = frameName+"0"+i;
			else
				frameName = frameName+i;
			
			af[i] = new AnimationFrame(AnimationPath,frameName);
			af[i].setHorizontalMovement(horizontalMovement);
		}
		
		if (pingPong) {
			// Appends the frames back down, without repeating the last one: 4 frames become
			// 0,1,2,3,2,1,0, which is 4 + 3 = 7 entries.
			AnimationFrame[] af2 = new AnimationFrame[frames + (frames - 1)];
			for (int i = 0; i < frames; i++) {
				af2[i] = af[i];
			}
			
			for (int i = 0; i < frames - 1; i++) {
				af2[frames + i] = af[frames - i - 2];
			}
			af = af2;
		}
		
		if (reverse) {
			AnimationFrame[] reversed = new AnimationFrame[af.Length];
			
			for (int i = 0; i < reversed.Length; i++) {
				reversed[i] = af[af.Length - i - 1];
			}
			
			af = reversed;
		}
	}

	public override float getFps() {
		return fps;
	}
	public override int antallFrames() {
		return af.Length;
	}
	public override bool isLooped() {
		return repeat;
	}
	/// <summary>
	/// The index wraps: asking for frame 9 of a 7-frame list returns frame 2.
	/// </summary>
	public override AnimationFrame getFrame(int frame) {
		return af[frame % af.Length];
	}
}
