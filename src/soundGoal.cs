/*
 * Plays this object's audio when the ball enters, unless already playing.
 */
using UnityEngine;

public class soundGoal : MonoBehaviour {

	void OnTriggerEnter(Collider other) {

		if(other.name.Equals("ball") && !audio.isPlaying){
			print ("audio name: " + this.audio.name);
			audio.Play ();
		}
	}
}
