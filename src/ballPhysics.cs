/*
 * Moves a penalty-kick ball each frame with its own physics. The component's transform carries the
 * ground position in x and z, and the child object found as "ball" carries the height in its local
 * y. Update waits for GlobalData.penaltyShoot and turns GlobalData.penaltyForce into a starting
 * velocity once. Each frame it then applies friction, or drag plus gravity, and tests the posts,
 * crossbar, nets and walls against the step from origin to destination. After the floor bounce it
 * integrates velocity and moves both objects, and checkStatus sets the goal or out flags in
 * GlobalData.
 */
using UnityEngine;

public class ballPhysics : MonoBehaviour {

    const float weight = 0.43f; 
    const float gravity = 9.8f;
    /// <summary>
    /// Equals weight times gravity, 0.43 × 9.8.
    /// </summary>
    const float weightForce = 4.214f;
    const float radius = 0.4f;
    const float PI = Mathf.PI;
    const float coefficientOfRestitution = 0.7f;
    const float S = 0.0001763f;

	plane net0;
	plane net1;
	plane net2;
	plane net3;
	plane spotWall;
	plane publicWall;

	public GameObject arrow; 

	float initialY;

	private Vector3 force = Vector3.zero;
	private Vector3 magnusForce = Vector3.zero;
	private Vector3 acceleration = Vector3.zero;
	private Vector3 desacceleration = Vector3.zero;
	private Vector3 velocity = Vector3.zero;
	private Vector3 angularVelocity = Vector3.zero;
	private Vector3 position = Vector3.zero;
	private Vector3 reset = Vector3.zero;
	private Vector3 origin;
	private Vector3 destination;

	private GameObject ball;

	/// <summary>
	/// Only netTouch[0] is read before its test; the other entries are only written.
	/// </summary>
	private bool[] netTouch = new bool[4];
	/// <summary>
	/// A hit sets its flag and the next call clears it without testing, so one contact cannot
	/// reverse the velocity in two consecutive frames.
	/// </summary>
	private bool[] barTouch = new bool[3];

	/// <summary>
	/// Rows of {speed limit, drag force} in ascending speed; getDragForce takes the first row whose
	/// limit exceeds the current speed.
	/// </summary>
	private static float[,] dragForce = new float[,] {{0f, 0f}, {5f, 0.5f},{ 10f, 1f },{15f, 2f},{20f, 4f},{25f, 1f},{30f, 2f}, {35f, 3f},{40f, 4f}};

	public AudioController audioController; 

	/// <summary>
	/// Becomes 1 once the kick force has been applied for the current shot, and goes back to 0
	/// while no shot is running.
	/// </summary>
	private int start;

	// Use this for initialization
	void Start () {
		ball = GameObject.Find ("ball");

		reset = transform.position;

		initialY = ball.transform.position.y;
		
		position = transform.position;

		// Side nets at x = ±77, the back net at z = 720 and the roof at y = 60 enclose the goal
		// between z 691 and 720; the corner order fixes each normal inside plane.
		net0 = new plane (new Vector3 (77, 60, 691), new Vector3 (77, 60, 720), new Vector3 (77, 0, 691), new Vector3 (77, 0, 720));

		net1 = new plane (new Vector3 (-77, 60, 691), new Vector3 (-77, 60, 720), new Vector3 (-77, 0, 691), new Vector3 (-77, 0, 720));
		
		net2 = new plane (new Vector3 (-77, 60, 720), new Vector3 (-77, 0, 720), new Vector3 (77, 60, 720), new Vector3 (77, 0, 720));
		
		net3 = new plane (new Vector3 (-77, 60, 720), new Vector3 (-77, 60, 691), new Vector3 (77, 60, 720), new Vector3 (77, 60, 691));
		
		// A low wall behind the goal at z = 741 up to height 21, and a tall wall at z = 850.
		spotWall = new plane (new Vector3 (-500, 21, 741), new Vector3 (-500, 0, 741), new Vector3 (500, 21, 741), new Vector3 (500, 0, 741));

		publicWall = new plane (new Vector3 (-500, 500, 850), new Vector3 (-500, 0, 850), new Vector3 (500, 500, 850), new Vector3 (500, 0, 850));


		var w = 0f;
		// With w at 0 the spin is zero, and the Magnus step in Update runs only for a nonzero
		// angularVelocity.
		angularVelocity = Vector3.up * w / radius;
	}
	
	
	// Update is called once per frame
	void Update () {

		if(!GlobalData.keeperControlled && !GlobalData.penaltyShoot){
		arrow.transform.renderer.enabled = true; 
	}else{
		arrow.transform.renderer.enabled = false;
	}

        if (GlobalData.pauseState)
        {
            return;
        }

		// While no shot is running, the ball is held at its starting spot and height every frame,
		// so a new shot begins from there.
		if (!GlobalData.penaltyShoot) {
			transform.position = reset;
			destination = reset;
			destination.y = initialY;
			ball.transform.position = destination;
			acceleration = Vector3.zero;
			desacceleration = Vector3.zero;
			start = 0;
		
			return;
		} else {
			if (start == 0) {
				force = GlobalData.penaltyForce;
				acceleration = force / weight;
				// The force acts as an impulse over 0.075 s; a force of 100 along z gives an
				// acceleration of 232.6 and a starting speed of 17.4.
				velocity = acceleration * 0.075f;
				start = 1;
			}
		}
		
		origin = transform.position;
		// Combines the ground position with the ball's world height to give the segment start used
		// by the plane tests.
		origin.y = ball.transform.position.y;
		
		// gravity
		if ((velocity.y == 0) && (ball.transform.position.y == initialY)){
			// Rolling on the ground: only friction applies, and it replaces any earlier
			// deceleration.
			desacceleration = getFrictionForce()/weight;
		}else{
			
			// In flight, horizontal deceleration is rebuilt from drag each frame, while y keeps
			// accumulating gravity and is capped at -17.64, which is 1.8 × gravity.
			desacceleration.x = 0;
			desacceleration.z = 0;
			// desacceleration of drag
			desacceleration += getDragForce()/weight;
			desacceleration.y -= gravity;

			if(desacceleration.y < -17.64f){
				desacceleration.y = -17.64f;
			}
		}

		// stop ball
		if(velocity.sqrMagnitude < 0.0001f){
			// A speed below 0.01 counts as stopped, and a ball that stops without a goal is marked
			// out.
			velocity = Vector3.zero;
			acceleration = Vector3.zero;
			desacceleration = Vector3.zero;
			GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
		}
		// magnus force
		if(angularVelocity != Vector3.zero){
			// The cross product of spin and velocity, scaled by S, is added as extra deceleration.
			magnusForce = Vector3.Cross(angularVelocity, velocity)*S;
			desacceleration += magnusForce/weight;
		}
		// calculate position
		position=transform.position;
		// Positions move 10 world units per unit of velocity per second.
		position.x += 10* velocity.x * Time.deltaTime;
		position.z += 10 * velocity.z * Time.deltaTime;
		
		
		destination = position;
		destination.y = ball.transform.localPosition.y + 10 * velocity.y * Time.deltaTime;
		
		// Collisions and the floor bounce change this frame's velocity before integration, so
		// their effect reaches the step recomputed below.
		checkCollisions (origin, destination);

		checkFloor ();

		// calculate velocity from acceleration
		velocity += desacceleration * Time.deltaTime;
		
		// The step is recomputed with the updated velocity, and this is the one actually applied.
		position=transform.position;
		position.x += 10 * velocity.x * Time.deltaTime;
		position.z += 10 * velocity.z * Time.deltaTime;
		destination = position;
		destination.y = ball.transform.localPosition.y + 10 * velocity.y * Time.deltaTime;

		// we place new ball position
		transform.position = position;
		//reset position to really get how much did it change
		position = Vector3.zero;
		// The child is placed locally at (0, height, 0), so it stays above the parent's ground
		// position.
		position.y = destination.y;

		// The ball is spun only for steps whose squared length exceeds 3, about 1.73 units.
		if((destination - origin).sqrMagnitude > 3){
			rotateBall();
		}
		ball.transform.localPosition = position;
		
		
		checkStatus ();
	}

	void checkStatus(){

		// Past z = 690, the ball counts as a goal within x ±74, below z 721 and below height 55,
		// and as out otherwise; neither flag is set when the other already is.
		if (transform.position.z > 690) {
			if(transform.position.z < 721 && transform.position.x < 74 && transform.position.x > -74 && ball.transform.position.y < 55){
				GlobalData.penaltyGoal = GlobalData.penaltyOut ? false : true;
			}else{
				GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
				audioController.playAnimation (AudioController.GOAL);
			}
		}

		// The ball is out if it comes back below z = 680, falls short of z = 535 or leaves x ±80.
		if ((velocity.z < 0) && (transform.position.z < 680)) {
			GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
		}
		
		if (transform.position.z < 535) {
			GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
		}
		
		if (transform.position.x < -80) {
			GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
		}
		
		if (transform.position.x > 80) {
			GlobalData.penaltyOut = GlobalData.penaltyGoal ? false : true;
		}
	}

	Vector3 getFrictionForce(){
		// 2.107 is half of weight × gravity. A zero velocity gives a zero direction and so no
		// friction, and clearing y keeps friction horizontal.
		float F = 2.107f;
		// Near rest the friction takes off no more than the speed left, so the ball stops.
		if (velocity.magnitude * weight < F * Time.deltaTime) F = velocity.magnitude * weight / Time.deltaTime;
		Vector3 friction = (-velocity.normalized);
		friction.y = 0f;
		return friction * F;
	}

	Vector3 getDragForce(){

		float drag =  4f;
		Vector3 resistance = (-velocity.normalized);

		// Row 0 never matches, because a squared speed is never below 0. A speed of 12 gives 144,
		// which is first exceeded by 15² = 225, so the drag is 2; at 40 or more the loop ends with
		// the last row's 4.
		for( int i=0; i<9;i++){
			drag = dragForce[i,1];
			if( ( dragForce[i,0] * dragForce[i,0] ) > velocity.sqrMagnitude ){
				return resistance * drag;
			}
		}
		return resistance * drag;
	}

	void checkFloor(){
		// Skips the bounce test while the vertical speed is exactly zero, as when rolling.
		if (velocity.y == 0) {
			return;
		}

		if (ball.transform.position.y < initialY) {
			// Every component loses 30% on a bounce and the vertical motion flips; once that
			// motion is negligible, the ball rests with no vertical deceleration.
			velocity *= coefficientOfRestitution;
			if(Mathf.Abs(velocity.y) > 0.0000001f){
				velocity.y = -velocity.y;
				ball.transform.position = new Vector3 (0, initialY, 0);
			}else{
				velocity.y = 0;
				desacceleration.y = 0;
				ball.transform.position = new Vector3 (0, initialY, 0);
			}
		}
	}

	void checkCollisions(Vector3 origin, Vector3 destination){
		Vector2 distance;
		distance.x= 76 - ball.transform.position.x;
		distance.y= 690 - ball.transform.position.z;
		float ang;
		Vector2 velo;
		velo.x = velocity.x;
		velo.y = velocity.z;
		float ratio=velo.magnitude;

		// The keeper flag is consumed once. Since cos(a + π) = -cos a, the result keeps x,
		// reverses z and scales by 0.3, so (3, 4) becomes (0.9, -1.2).
		if(GlobalData.keeperCollision){
			GlobalData.keeperCollision = false;
			ang = angle (velo.y, velo.x);
			ang += PI;
			velocity.x = -Mathf.Cos(ang)*ratio*0.3f;
			velocity.z = Mathf.Sin(ang)*ratio*0.3f;
			return;
		}
	
		if (!barTouch [0]) {
			// Post at x = 76, z = 690, hit within 6 units below height 60. The new direction comes
			// from the velocity minus the offset to the post, and the horizontal speed is kept
			// before the 0.8 loss.
			if (ball.transform.position.y < 60 && distance.sqrMagnitude < 36) {
				ang = angle (distance.y, distance.x, velo.y, velo.x);
				ang += PI;
				velocity.x = -Mathf.Cos (ang) * ratio;
				velocity.z = Mathf.Sin (ang) * ratio;

				velocity *= 0.8f;
				barTouch [0] = true;
			} else {
				barTouch [0] = false;
			}
		} else {
			barTouch [0] = false;
		}
		
		// Same test for the post at x = -76.
		distance.x= -76 - ball.transform.position.x;
		distance.y= 690 - ball.transform.position.z;
		
		if (!barTouch [1] && ball.transform.position.y < 60 && distance.sqrMagnitude < 36) {
			ang = angle (distance.y, distance.x, velo.y, velo.x);
			ang += PI;
			velocity.x = -Mathf.Cos (ang) * ratio;
			velocity.z = Mathf.Sin (ang) * ratio;
			velocity *= 0.8f;
			barTouch [1] = true;
		} else {
			barTouch [1] = false;
		}
		
		// Crossbar at height 58, z = 690, tested in the height–depth plane across |x| < 76; it
		// takes away 30% on contact.
		distance.x= 58 - ball.transform.position.y;
		distance.y= 690 - ball.transform.position.z;
		velo.x = velocity.y;
		velo.y = velocity.z;
		ratio = velo.magnitude;
		
		if (!barTouch [2] && Mathf.Abs(ball.transform.position.x) < 76 && distance.sqrMagnitude < 36) {
			ang = angle (distance.y, distance.x, velo.y, velo.x);
			ang += PI;
			velocity.y = -Mathf.Cos (ang) * ratio;
			velocity.z = Mathf.Sin (ang) * ratio;
			velocity = velocity * coefficientOfRestitution;
			
			barTouch [2] = true;
		} else {
			
			barTouch [2] = false;
			
		}

		checkNetCollision (origin, destination);

		// Walls reflect z and keep 80% of the speed.
		if (spotWall.Collide (origin, destination)) {
			velocity.z = -velocity.z;
			velocity *= 0.8f;
		}

		if (publicWall.Collide (origin, destination)) {
			velocity.z = -velocity.z;
			velocity *= 0.8f;
		}
	}

	void checkNetCollision(Vector3 origin, Vector3 destination){
		
		// Side nets reflect x and the back net reflects z, each keeping 30% of the speed.
		if (!netTouch [0] && net0.Collide (origin, destination)) {
			velocity.x = -velocity.x;
			velocity = velocity * 0.3f;
			netTouch [0] = true;
		} else {
			netTouch [0] = false;
		}
		
		if (net1.Collide (origin, destination)) {
			velocity.x = -velocity.x;
			velocity = velocity * 0.3f;
			netTouch [1] = true;
		} else {
			
			netTouch [1] = false;
			
		}
		
		if (net2.Collide (origin, destination)) {
			velocity.z = -velocity.z;
			velocity = velocity * 0.3f;
			netTouch [2] = true;
		} else {
			
			netTouch [2] = false;
			
		}
		
		// On the roof the ball keeps 80% of its speed, is sent downward and gets one frame of
		// gravity at once.
		if (net3.Collide (origin, destination)) {
			velocity *= 0.8f;
			if(velocity.y > 0){
				velocity.y = -velocity.y;
			}
			velocity.y -= gravity *Time.deltaTime;
			
			netTouch [3] = true;
		} else {
			
			netTouch [3] = false;
			
		}
	}

	void rotateBall(){
		Vector3 difference = (transform.position - position);
		float dist = difference.magnitude;

		// Short distances are skipped. Beyond them the spin about x is 10000 / dist degrees, so
		// 100 degrees at a distance of 100.
		if (dist < 5)
			return;

		ball.transform.Rotate (10000 / dist, 0 ,0);
	}

	static float angle(float incy, float incx){
		return Mathf.Atan2 (incy, incx);
	}

	/// <summary>
	/// Angle of the vector from (x1, y1) to (x2, y2).
	/// </summary>
	static float angle(float y1, float x1, float y2, float x2){

		return angle(y2-y1, x2-x1);
	}

}
