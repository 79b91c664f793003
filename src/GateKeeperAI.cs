/*
 * Drives the goalkeeper during a shot. While penaltyShoot is false, it holds the keeper idle at
 * its start position facing -z. Shortly after a shot begins, updatePosition makes one decision per
 * shot, guarded by firstSelect: the player's keeperDecision when keeperControlled, otherwise the
 * prediction from getCorrectJump. selectDecision sets the animation, speed and two timers.
 * timeAtSpeed bounds a sideways dive along x. blockedTime holds the keeper until the action
 * finishes; after that it plays the win or lose animation, or chases the ball inside a clamped
 * box.
 */
using UnityEngine;
 
public class GateKeeperAI : MonoBehaviour {
	
	public const float speedStopped = 0.0f;
 	public const float speedLateralSave = 70.0f;
	public const float speedRunning = 60.0f;

	public AnimationController animation;
	Vector3 auxiliar = Vector3.zero;
	Vector3 dir = Vector3.zero;
	public float speed;
	private float timeStart = 0.0f;
	private float blockedTime = 0.0f;
	private float timeAtSpeed;
	private float pausedAt = -1f;
	
	public GameObject ball;
	private Vector3 initialPos;
	private float xDest;
	private float zDest;
	
	public GameObject arrow;
	private bool firstSelect = false;

	private void setAction(int id) {
		animation.setStateKeeper(id);
	}

	/// <summary>
	/// The target is clamped to x in [-80, 80] and z in [612, 690]. dir is a unit vector on the
	/// ground plane only.
	/// </summary>
	private void setDestination(float x, float z) {
		xDest = x;
		if (xDest < -80.0f) xDest = -80.0f;
		if (xDest > 80.0f) xDest = 80.0f;
		
		zDest = z;
		if (zDest < 612.0f) zDest = 612.0f;
		if (zDest > 690.0f) zDest = 690.0f;
		
		this.transform.LookAt(new Vector3(xDest,this.transform.position.y,zDest));
		dir.x = xDest-this.transform.position.x;
		dir.z = zDest-this.transform.position.z;
		dir.Normalize();
	}
	
	private void updatePosition() {
		// A player-steered keeper acts on its first update with the chosen decision.
		if (GlobalData.keeperControlled && !firstSelect) {
			setAction (GlobalData.typesAnimKeeper.keeperIdle);					
			selectDecision (GlobalData.keeperDecision);
			firstSelect = true;
			return;
		}
		
		// blockedTime was zeroed while idle, so the computer keeper also decides on its first
		// update.
		if (this.blockedTime < Time.realtimeSinceStartup && ! firstSelect && ! GlobalData.keeperControlled) {
			this.blockedTime = 0.0f;
			setAction (GlobalData.typesAnimKeeper.keeperIdle);			
			selectDecision(-1);
			firstSelect = true;
			return;
		}
		
		// During the dive window the keeper slides along x only, at ±70 units per second.
		if (this.timeAtSpeed > Time.realtimeSinceStartup && this.timeAtSpeed != 0) {
			auxiliar = this.transform.position;
			auxiliar.x+= speed * Time.deltaTime;
			this.transform.position = auxiliar;
			return;
		} else {
			if (this.blockedTime < Time.realtimeSinceStartup) {
				if(GlobalData.penaltyGoal)	{
						setAction (GlobalData.typesAnimKeeper.keeperWin);					
					return;
				} else if (GlobalData.penaltyOut)	{
					setAction (GlobalData.typesAnimKeeper.keeperLosePenalty);					
					return;
				}
				Vector3 aux = ball.transform.position;
				// Once the ball is past z 690, beyond the keeper's clamped range, the keeper
				// stops.
				if (aux.z > 690.0f) {
					setAction (GlobalData.typesAnimKeeper.keeperIdle);
					this.speed = speedStopped;
				}
				else if (getDistance(xDest,zDest)>5f) {
					this.speed = speedRunning;
					setAction (GlobalData.typesAnimKeeper.keeperRun);
					setDestination(ball.transform.position.x, ball.transform.position.z);
				}else {
					this.speed = speedStopped;
					setAction (GlobalData.typesAnimKeeper.keeperIdle);
					setDestination(ball.transform.position.x, ball.transform.position.z);
				}
				
				auxiliar = this.transform.position;
				auxiliar.x+=dir.x*this.speed*Time.deltaTime;
				auxiliar.z+=dir.z*this.speed*Time.deltaTime;
			 	
				this.transform.position = auxiliar;
			}
		}
	}
	
	private float getDistance() {
		return (ball.transform.position - this.transform.position).magnitude;	
	}
	
	private float getDistance(float x, float z) {
		auxiliar = Vector3.zero;
		auxiliar.x = x;
		auxiliar.z = z;
		return (auxiliar - this.transform.position).magnitude;	
	}
	
	/// <summary>
	/// Extends the ball's path on the ground plane, with slope force.x/force.z through the ball, to
	/// the keeper's z. Example: force (20, _, 100), ball at x 0 and z 500, keeper at x 0 and z 650.
	/// The slope is 0.2, the offset is -100, and x at 650 is 30, so the difference of 30 gives
	/// rightJump.
	/// </summary>
	private int getCorrectJump () {
		float pendent;
		float pendentNormal,ordenada;
		
		float xLinea,zLinea;
		Vector3 a = this.transform.position;
		zLinea = a.z;
		pendentNormal = GlobalData.penaltyForce.z;
		// A nearly zero forward force would make the slope blow up, so a central jump is returned
		// instead.
		if (Mathf.Abs(pendentNormal) < 0.01f) return GlobalData.typesKeeper.centralJump; 
		pendent = GlobalData.penaltyForce.x/pendentNormal;
		
		a = this.ball.transform.position;
		ordenada = a.x-pendent*this.ball.transform.position.z;
		
		xLinea = pendent*zLinea+ordenada;
		float diferencia = xLinea-this.transform.position.x;
		if (diferencia < -10.0f) return GlobalData.typesKeeper.leftJump;
		else if (diferencia > 10.0f) return GlobalData.typesKeeper.rightJump;
		
		// A close, low shot (within 60 units, lift under 30) is met by running forward.
		if (getDistance() < speedRunning && GlobalData.penaltyForce.y < 30.0f) {
			
			return GlobalData.typesKeeper.runForwards;
		}
		
		return GlobalData.typesKeeper.centralJump;
	}
	
	private void selectDecision(int result) {
		if (result == GlobalData.typesKeeper.noneSelected) {
			result = getCorrectJump();
		}
	
		
		// Running out blocks for 0.5 s. A dive slides for 0.55 s and blocks for 1.14 s. Any other
		// action stands still for 1 s.
		if ( result == GlobalData.typesKeeper.runForwards) {
			this.blockedTime = Time.realtimeSinceStartup+0.5f;
			setDestination(ball.transform.position.x, ball.transform.position.z);
			setAction (GlobalData.typesAnimKeeper.keeperRun);
			this.speed = speedRunning;
			timeAtSpeed = 0;
		} else {
			if (result == GlobalData.typesKeeper.leftJump) {
				setAction (result);
				this.speed = -speedLateralSave;
				this.blockedTime = Time.realtimeSinceStartup+1.14f;
				timeAtSpeed = Time.realtimeSinceStartup+0.55f;
				
			} else if (result == GlobalData.typesKeeper.rightJump) {
				setAction (result);
				this.speed = speedLateralSave;
				this.blockedTime = Time.realtimeSinceStartup+1.14f;
				timeAtSpeed = Time.realtimeSinceStartup+0.55f;
				
			} else {
				setAction (result);				this.speed = speedStopped;
				this.blockedTime = Time.realtimeSinceStartup+1.0f;
				timeAtSpeed = 0;
			}
		}
	}
	
	void Start () {
		initialPos = this.transform.position;
	}

	void Update () {
		// The arrow shows only while the player steers the keeper and the shot is not yet taken.
		if (GlobalData.keeperControlled && !GlobalData.penaltyShoot)
			arrow.transform.renderer.enabled = true;
		else
			arrow.transform.renderer.enabled = false;


		if (!GlobalData.penaltyShoot) {
			this.blockedTime = 0.0f;
			this.speed = speedStopped;
			setAction (GlobalData.typesAnimKeeper.keeperIdle);			
			firstSelect = false;
		    this.transform.position = initialPos;
			this.transform.LookAt(new Vector3(initialPos.x,this.transform.position.y,initialPos.z-10));
			// timeStart is refreshed every idle frame, so updatePosition starts about 0.05 s after
			// the shot begins.
			timeStart = Time.realtimeSinceStartup+0.05f;
			return;
		} else {
			if (GlobalData.penaltyShoot && timeStart == 0.0f) {
				// This branch is reached only if no idle frame ran before the shot.
				timeStart = Time.realtimeSinceStartup+0.1f;
			}
		}


		// While the game is paused the keeper waits, and his timers wait with him.
		if (GlobalData.pauseState) {
			if (pausedAt < 0f) pausedAt = Time.realtimeSinceStartup;
			return;
		}
		if (pausedAt >= 0f) {
			float paused = Time.realtimeSinceStartup - pausedAt;
			timeStart += paused; blockedTime += paused; timeAtSpeed += paused;
			pausedAt = -1f;
		}
		if (!GlobalData.penaltyShoot || timeStart >= Time.realtimeSinceStartup) return;	
		
		updatePosition();
	}
}
