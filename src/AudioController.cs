/*
 * Plays game sound effects on request through two entry points: playCollision sets a clip's volume
 * from the current ball speed before playing it, and playAnimation plays kick, fall and tackle
 * clips picked by a per-kind index, plus whistle, goal and booing clips. The integer constants are
 * the codes callers pass in, and a code that matches no case plays nothing.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public const int KICK = 0;
	public const int WHISTLE = 1;
	public const int FALL = 2;
	public const int TACKLE = 3;
	public const int WHISTLE2 = 4;
	public const int WHISTLE3 = 5;

	public const int COLLISION_BARS = 0;
	public const int COLLISION_HUMAN = 1;
	public const int COLLISION_NET = 2;
	public const int COLLISION_WALL = 3;
	public const int COLLISION_FLOOR = 4;
	public const int GOAL = 6;
	public const int BUUUH = 7;

	/// <summary>
	/// Index of the tackle clip the next TACKLE call plays; it starts at 0, so the first call plays
	/// tackle1, and each call then rolls a new value from 0 to 4.
	/// </summary>
	private int tackleIteration;
	public AudioSource tackle1;
	public AudioSource tackle2;
	public AudioSource tackle3;
	public AudioSource tackle4;
	public AudioSource tackle5;

	private int kickIteration;
	public AudioSource kick1;
	public AudioSource kick2;
	public AudioSource kick3;

	public AudioSource whistle;
	public AudioSource whistleX2;
	public AudioSource whistleX3;

	private int fallIteration;
	public AudioSource fall1;
	public AudioSource fall2;
	public AudioSource fall3;
	public AudioSource fall4;
	public AudioSource fall5;
	public AudioSource fall6;

	public AudioSource collisionBars;
	public AudioSource collisionValla;
	public AudioSource collisionHumans;
	public AudioSource collisionNet;
	public AudioSource collisionFloor;
	public AudioSource goal;

	public AudioSource buuh;

  
	public void playCollision(int collisionSound){
		// Volume scales with ball speed: a ballVelocity of 600 gives 0.6, and anything at or above
		// 1000 is capped to full volume 1.
		float velocity = GlobalData.ballVelocity/1000f;
		if(velocity >1)
			velocity = 1;
		switch(collisionSound){
		case COLLISION_BARS:
			collisionBars.audio.volume = velocity;
			collisionBars.audio.Play();
			break;

		case COLLISION_HUMAN:
			collisionHumans.audio.volume = velocity;
			collisionHumans.audio.Play();
			break;

		case COLLISION_NET:
			collisionNet.audio.volume = velocity;
			collisionNet.audio.Play();
			break;

		case COLLISION_WALL:
			collisionValla.audio.volume = velocity;
			collisionValla.audio.Play();
			break;

		case COLLISION_FLOOR:
			// Floor hits play at half the scaled volume, so a ballVelocity of 600 gives 0.3.
			collisionFloor.audio.volume = velocity/2;
			collisionFloor.audio.Play();
			break;
		}
	}

	public void playAnimation(int sound){
		switch (sound){
			case KICK:
				//random kick animation1
				if(kickIteration == 0){
					kick1.audio.Play ();
				}
				else if(kickIteration == 1){
					kick2.audio.Play ();
				}
				else{
					kick3.audio.Play ();
				}
			
				// Picks the clip for the next kick, not this one: Random.value 0.4567 gives 456,
				// and 456 % 3 = 0, so kick1 plays next time.
				kickIteration = (int)(Random.value*1000)%3;
				break;
			

			case WHISTLE:
				// Skipped while the whistle is still sounding, so repeated calls do not restart
				// it; WHISTLE3 below has no such check.
				if(!whistle.audio.isPlaying)
					whistle.audio.Play ();
				break;

			case FALL:
				//random fall animation
				if(fallIteration == 0){
					fall1.audio.Play ();
				}
				else if(fallIteration == 1){
					fall2.audio.Play ();
				}
				else if(fallIteration == 2){
					fall3.audio.Play ();
				}
				else if(fallIteration == 3){
					fall4.audio.Play ();
				}
				else if(fallIteration == 4){
					fall5.audio.Play ();
				}
				else {
					fall6.audio.Play ();
				}
				
				fallIteration = (int)(Random.value*1000)%6;
				break;


			case TACKLE:
				//random tackle animation
				if(tackleIteration == 0){
					tackle1.audio.Play ();
				}
				else if(tackleIteration == 1){
					tackle2.audio.Play ();
				}
				else if(tackleIteration == 2){
					tackle3.audio.Play ();
				}
				else if(tackleIteration == 3){
					tackle4.audio.Play ();
				}
				else {
					tackle5.audio.Play ();
				}
			
				tackleIteration = (int)(Random.value*1000)%5;
				break;

			case WHISTLE2:
				if(!whistleX2.audio.isPlaying)
					whistleX2.audio.Play();
				break;

			case WHISTLE3:
				print ("whistle 3!!");
				whistleX3.audio.Play();
				break;
			case GOAL:
				goal.audio.Play();
				break;
			case BUUUH:
					// Stopping first makes a repeated call restart the booing from the beginning
					// instead of being ignored.
					buuh.audio.Stop();
					buuh.audio.Play();
					break;
		}

	}

}
