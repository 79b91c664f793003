/*
 * Drives a character's legacy Animation component from integer state ids sent by other scripts:
 * setState for outfield players, setStateKeeper for goalkeepers and setStateReferee for the
 * referee. Each setter ignores a repeated id, then cross-fades to a looping base clip or blends a
 * one-shot clip over it, sometimes playing a sound through the AudioController found in Start. All
 * three setters share the single actualAnimation field, so the repeat check compares against
 * whichever id was stored last. Update freezes and resumes every clip when GlobalData.pauseState
 * changes.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	// states
	const int STOPPED = 0;
	const int RUNNING = 1;
	const int JUMPING = 2;
	const int SHOOTING = 3;
	const int TACKLE = 4;
	const int CELEBRATION = 5;
	const int ONFLOOR = 6;
	const int BAND = 7;
	const int WAIT_BAND = 8;
	const int STOPPED_WITH_BALL = 9;
	const int RUNNING_WITH_BALL = 10;

	const int KEEPER_STOPPED = 0;
	const int KEEPER_STOPPED_WITH_BALL = 1;
	const int KEEPER_RUNNING = 2;
	const int KEEPER_RUNNING_WITH_BALL = 3;
	const int KEEPER_JUMPING = 4;
	const int KEEPER_JUMPING_RIGHT = 5;
	const int KEEPER_JUMPING_LEFT = 6;
	const int KEEPER_SHOOTING = 7;
	const int KEEPER_TACKLE = 8;
	const int KEEPER_ONFLOOR = 9;
	const int KEEPER_LATERAL_MOVEMENT = 10;
	const int KEEPER_CELEBRATION = 11;
	const int KEEPER_SORROW = 12;
	
	const int REFEREE_STOPPED = 0;
	const int REFEREE_RUNNING = 1;
	const int REFEREE_RED_CARD = 2;
	const int REFEREE_YELLOW_CARD = 3;
	const int REFEREE_OFFSIDE = 4;
	const int REFEREE_FAULT = 5;
	public Transform ballRoot;
	public GameObject ball;
	private int actualAnimation;
	private Vector3 pos;
	private int previousAnimation;
	// sounds
	private AudioController audioController;
	private bool privatePauseState;
	
	// Use this for initialization
	void Start ()
	{
		// The setters use this for shot, tackle and fall sounds, so Start must have run before any
		// of them is called.
		audioController = GameObject.Find("AudioController").GetComponent<AudioController>();

		// animation config
		animation.wrapMode = WrapMode.Once;
		
		animation["idle"].wrapMode = WrapMode.Loop;
		animation["run"].wrapMode = WrapMode.Loop;
		animation["celebration"].wrapMode = WrapMode.Loop;
		animation["deception"].wrapMode = WrapMode.Loop;
		animation["scorerCelebration"].wrapMode = WrapMode.Loop;
		animation["gkIdle"].wrapMode = WrapMode.Loop;
		animation["gkIdleBall"].wrapMode = WrapMode.Loop;
		animation["gkRunBall"].wrapMode = WrapMode.Loop;
		
		// Looping base clips sit on layer -1, below the default layer 0 of the one-shot clips, so
		// a queued kick, save or fall takes precedence over the base pose while it plays.
		animation["idle"].layer = -1;
		animation["run"].layer = -1;
		animation["celebration"].layer = -1;
		animation["deception"].layer = -1;
		animation["scorerCelebration"].layer = -1;
		animation["gkIdle"].layer = -1;
		animation["gkIdleBall"].layer = -1;
		animation["gkRunBall"].layer = -1;
		
		
		animation.Play("idle");
		// No id is stored yet, so the first request of any setter takes effect.
		actualAnimation = -1;
		previousAnimation = RUNNING;
		
		pos = transform.position;
	}
	
	public void setStateReferee (int id)
	{
		if (id == actualAnimation) {
			return;
		}
		
		switch (id) {
		case REFEREE_STOPPED:
			animation.Stop();
			animation.CrossFade("idle");
			break;
		case REFEREE_RUNNING:
			animation.Stop();
			animation.CrossFade("run");
			break;
		case REFEREE_RED_CARD:
		case REFEREE_YELLOW_CARD:
		{
			animation.Stop();
			animation.CrossFade("idle");
			// Stop clears what was playing, CrossFade returns to the base pose, and
			// CrossFadeQueued with PlayNow fades the one-shot clip in over 0.3 seconds straight
			// away instead of waiting.
			animation.CrossFadeQueued("card",0.3f,QueueMode.PlayNow);
			break;
		}
		case REFEREE_OFFSIDE:
			// No Stop here, so the gesture blends over whatever idle or run is already playing.
			animation.CrossFadeQueued("offside",0.3f,QueueMode.PlayNow);
			break;
		case REFEREE_FAULT:
			animation.CrossFadeQueued("whistle",0.3f,QueueMode.PlayNow);
			break;
		}
		
		actualAnimation = id;
	}
	
	public void setStateKeeper (int id)
	{
		if (id == actualAnimation) {
			return;
		}
		
		switch (id) {

		case KEEPER_STOPPED:
			// After a celebration or a fall, Stop is skipped and the new clip fades from the current
			// pose.
			if (!(actualAnimation == KEEPER_CELEBRATION || actualAnimation == KEEPER_ONFLOOR)) {
				animation.Stop();
			}
			animation.CrossFade("gkIdle");
			break;
		case KEEPER_STOPPED_WITH_BALL:
			if (!(actualAnimation == KEEPER_CELEBRATION || actualAnimation == KEEPER_ONFLOOR)) {
				animation.Stop();
			}
			animation.CrossFade("gkIdleBall");
			break;
			
		case KEEPER_JUMPING:
			animation.Stop();
			animation.CrossFade("gkIdle");
			animation.CrossFadeQueued("save",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_RIGHT:
			animation.Stop();
			animation.CrossFade("gkIdle");
			animation.CrossFadeQueued("saveRight",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_LEFT:
			animation.Stop();
			animation.CrossFade("gkIdle");
			animation.CrossFadeQueued("saveLeft",0.3f,QueueMode.PlayNow);
			break;
			
		case KEEPER_RUNNING:
			if (!(actualAnimation == KEEPER_CELEBRATION || actualAnimation == KEEPER_ONFLOOR)) {
				animation.Stop();
			}
			animation.CrossFade("run");
			break;
		case KEEPER_RUNNING_WITH_BALL:
			if (!(actualAnimation == KEEPER_CELEBRATION || actualAnimation == KEEPER_ONFLOOR)){
				animation.Stop();
			}
			animation.CrossFade("gkRunBall");
			break;
			
		case KEEPER_SHOOTING:
			animation.Stop();
			audioController.playAnimation(AudioController.KICK);
			animation.CrossFade("gkIdle");
			animation.CrossFadeQueued("gkIdleKick",0.3f,QueueMode.PlayNow);
			break;
			
		case KEEPER_TACKLE:
			animation.CrossFadeQueued("tackle",0.3f,QueueMode.PlayNow);
			break;
			
		case KEEPER_ONFLOOR:
			animation.CrossFadeQueued("fall",0.3f,QueueMode.PlayNow);
			break;
			
		case KEEPER_CELEBRATION:
			// Random.value in 0..1 becomes an integer 0..100; even picks celebration and odd picks
			// scorerCelebration, e.g. 0.37 gives 37, odd.
			if ((int)(Random.value * 100) % 2 == 0) {
				animation.CrossFade("celebration");
			} else {
				animation.CrossFade("scorerCelebration");
			}
			break;

		case KEEPER_SORROW:
			animation.CrossFade("deception");
			break;
		}
		
		actualAnimation = id;
	}	

	// Update is called once per frame
	void Update ()
	{
		// privatePauseState holds the last applied state, so clip speeds are rewritten only on the
		// frame the global flag flips; speed 0 freezes clips in place and 1 resumes them.
		if (GlobalData.pauseState && !privatePauseState) {
			// stop animations time			
			foreach (AnimationState a in animation) {
				a.speed = 0;
			}
			privatePauseState = true;
		} else if (privatePauseState && !GlobalData.pauseState) {
			foreach (AnimationState a in animation) {
				a.speed = 1;
			}
			privatePauseState = false;
		}
	}
	
	public void setState (int id)
	{		
		if (id == actualAnimation) {
			return;
		}		
		
		switch (id) {
		case WAIT_BAND:
			animation.CrossFade("throwInIdle");
			break;
		case BAND:
			animation.Stop();
			animation.CrossFade("idle");
			animation.CrossFadeQueued("fastthrowIn",0.3f,QueueMode.PlayNow);
			break;
			
		case STOPPED:
		case STOPPED_WITH_BALL:
			animation.CrossFade("idle");
			break;
			
		case RUNNING:
		case RUNNING_WITH_BALL:
			animation.CrossFade("run");
			break;
			
		case JUMPING:
			animation.Stop();
			animation.CrossFade("idle");
			animation.CrossFadeQueued("headShot",0.3f,QueueMode.PlayNow);
			break;
			
		case SHOOTING:
			audioController.playAnimation(AudioController.KICK);
			animation.Stop();
			// actualAnimation still holds the old state here, so a shot from RUNNING or
			// RUNNING_WITH_BALL plays runshot over run, otherwise idleshot over idle.
			if (actualAnimation == RUNNING || actualAnimation == RUNNING_WITH_BALL) {
				animation.CrossFade("run");
				animation.CrossFadeQueued("runshot",0.3f,QueueMode.PlayNow);
			} else {
				animation.CrossFade("idle");
				animation.CrossFadeQueued("idleshot",0.3f,QueueMode.PlayNow);
			}
			break;
			
		case TACKLE:
			animation.Stop();
			animation.CrossFade("idle");
			animation.CrossFadeQueued("tackle",0.3f,QueueMode.PlayNow);
			audioController.playAnimation(AudioController.TACKLE);
			break;
			
		case CELEBRATION:
			if ((int)(Random.value * 100) % 2 == 0) {
				animation.CrossFade("celebration");
			} else {
				animation.CrossFade("scorerCelebration");
			}
			break;
			
		case ONFLOOR:
			audioController.playAnimation(AudioController.FALL);
			animation.Stop();
			animation.CrossFade("idle");
			animation.CrossFadeQueued("fall",0.3f,QueueMode.PlayNow);
			break;
		}
		
		// Only setState records previousAnimation; the keeper and referee setters overwrite
		// actualAnimation alone.
		previousAnimation = actualAnimation;
		actualAnimation = id;
	}
}
