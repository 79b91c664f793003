/*
 * Plays three near-miss clips in turn each time the ball enters this trigger; while the previous
 * clip still plays, the entry is ignored.
 */
using UnityEngine;

public class soundCasiGoal : MonoBehaviour {

	public AudioSource casi1;
	public AudioSource casi2;
	public AudioSource casi3;

	private int casiGol;

	void Start(){
		casiGol = 0;
	}

	void OnTriggerEnter(Collider other) {

		if(!other.name.Equals ("ball"))
			return ;
		switch(casiGol){
		case 0:
			if(!casi3.isPlaying){
				casi1.Play();
				casiGol++;
			}
			break;
		case 1:
			if(!casi1.isPlaying){
				casi2.Play();
				casiGol++;
			}
			break;
		case 2:
			if(!casi2.isPlaying){
				casi3.Play();
				casiGol = 0;
			}
			break;
		}
	}
}
