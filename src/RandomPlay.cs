/*
 * On start, sets every animation state to a random time within its length, then plays the
 * animation.
 */
using UnityEngine;

public class RandomPlay : MonoBehaviour {

	void Start () {
		foreach (AnimationState state in animation)
		{
			state.time = (Random.value * 100) % state.length;
		}
		animation.Play();
	}
}
