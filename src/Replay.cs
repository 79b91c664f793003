/*
 * Keeps the most recent 180 snapshots (30 per second for 6 seconds) in a ring buffer. Each
 * snapshot is a 111-value float frame plus a 25-value animation-state array. setFrame overwrites
 * the slot at count and advances it. getFrame and getAnimState read relative to count, so index 0
 * is the oldest stored snapshot.
 */
using System;

public class Replay {

	public Replay (float[] initFrame, int[] initAnimState) {
		// Every slot is filled with the initial snapshot, so reads made before 180 writes still
		// return valid arrays.
		for (int i = 0 ; i < bufferSize ; i++) {
			frames[i]=new float[111];
			animationStates[i]=new int[25];

			Array.Copy(initFrame, frames[i], 111);
			Array.Copy(initAnimState, animationStates[i], 25);	//25
		}
	}

	private static int bufferSize = framesPerSecond * secondsReplay;
	private const int framesPerSecond = 30;
	private const int secondsReplay = 6;
	private int count = 0;
	float[][] frames = new float[bufferSize][];
	int[][] animationStates = new int[bufferSize][];

	public float[] getFrame (int num) {
		// The internal array itself is returned, so a later setFrame into this slot changes what
		// the caller holds.
		num = (count + num) % bufferSize;
		return frames[num];
	}
	
	public int[] getAnimState (int num) {
		num = (count + num) % bufferSize;
		return animationStates[num];
	}
	
	public int size() {
		return bufferSize;
	}
	
	public void setFrame (float[] frame, int[] animState) {
		Array.Copy(frame, frames[count%bufferSize], 111);
		Array.Copy(animState, animationStates[count%bufferSize], 25);	//25
		++count;
		// count stays in 0..179, so the ring offset never overflows.
		count%=bufferSize;
	}
}
