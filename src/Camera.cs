/*
 * Moves the main camera across the pitch to follow the ball tagged ball, keeping the
 * ball-to-camera offset taken in Start and, offline, shifting the view against the aim arrow's
 * facing. Near either goal end it targets the arrow instead. Each step is smoothed, dropped when
 * tiny, clamped near the ball and to pitch limits, then the shot-power mask is moved from
 * GlobalData.forceBall.
 */
using UnityEngine;

public class Camera : MonoBehaviour {

	private Vector3 offset;
	private GameObject camera;
	private GameObject[] ball;
	private Vector3 movement;
	private Vector3 auxiliar;
	private Vector3 translationInit = Vector3.zero;
	private Vector3 translationMask = Vector3.zero;
	
	private float lastSpeed;
	private float speed;
	
	private GameObject arrow;
	
	private GameObject planeMask;
	
	// Use this for initialization
	void Start ()
	{
		arrow  = GameObject.Find("arrow1");
		
		camera = GameObject.Find ("Main Camera");
		ball = GameObject.FindGameObjectsWithTag("ball");
		if (GlobalData.cameraType == 0) {
			offset = ball[0].transform.position - camera.transform.position;
		} else {
			offset.x = ball[0].transform.position.x - camera.transform.position.x;
			offset.y = ball[0].transform.position.y - camera.transform.position.y;
			offset.z = ball[0].transform.position.z - camera.transform.position.z;
		}
		
		lastSpeed = 0.0f;
		
		planeMask = GameObject.Find("energyBarMask");
		translationInit = planeMask.transform.localPosition;
    }
	
	Vector3 calculePlayerOffset ()
	{
		// Zero vector when the ball is over 100 units from the arrow or on top of it; otherwise a
		// push opposite the arrow's facing that shrinks with distance, e.g. 50 units gives 2000/50
		// = 40.
		auxiliar = ball[0].transform.position - arrow.transform.position;
		float distance = auxiliar.magnitude;
		if (distance > 100 || Mathf.Abs(distance) < 0.001f) {
			auxiliar.x = 0.0f;
			auxiliar.y = 0.0f;
			auxiliar.z = 0.0f;
			return auxiliar;
		}
		
		auxiliar = arrow.transform.forward.normalized * -2000.0f / distance;
		return auxiliar;
	}
	
	void processForceBar ()
	{
		translationMask = translationInit;
		// The mask rises 54/30 units per force unit from its start, e.g. forceBall 15 lifts it 27.
		translationMask.y += GlobalData.forceBall * 54 / 30.0f;
		planeMask.transform.localPosition = translationMask;
	}
	
	// Update is called once per frame
	void Update ()
	{
		movement = ball[0].transform.position - (camera.transform.position + offset);
		if (GlobalData.ONLINE_GAME == 0) {
			movement = movement + calculePlayerOffset();
		}
		
		// Ball within x ±72 and z between 688 and 724 in either sign: the camera aims at the arrow
		// instead.
		if (ball[0].transform.position.x > -72 && ball[0].transform.position.x < 72 &&
			((ball[0].transform.position.z > 688 && ball[0].transform.position.z < 724) || 
			(ball[0].transform.position.z < -688 && ball[0].transform.position.z > -724))) {
			movement = arrow.transform.position - (camera.transform.position + offset);
		}
		movement.y = 0;
		
		speed = movement.magnitude;
		movement = movement.normalized;
		// Blends 40% of this frame's distance with 60% of last frame's as a speed per second, e.g.
		// 100 and 50 give 70 units per second.
		movement = (Time.deltaTime * (speed * 0.4f + lastSpeed * 0.6f)) * movement; 
		// interpolation
		lastSpeed = speed;
		
		// Steps under 0.1 on both axes are dropped; lastSpeed is already updated, and this return
		// also skips the force bar for the frame.
		if (movement.x < 0.1f && movement.x > -0.1f &&
			movement.z < 0.1f && movement.z > -0.1f) {
			return;
		}
		
		movement = camera.transform.position + movement;
		
		// Keeps the camera within 150 units per axis of the position that frames the ball exactly.
		if (movement.x >  ball[0].transform.position.x - offset.x + 150) {
			movement.x = ball[0].transform.position.x - offset.x + 150;
		}
		if (movement.x < ball[0].transform.position.x - offset.x - 150) {
			movement.x = ball[0].transform.position.x - offset.x - 150;
		}
		if (movement.z >  ball[0].transform.position.z - offset.z + 150) {
			movement.z = ball[0].transform.position.z - offset.z + 150;
		}
		if (movement.z < ball[0].transform.position.z - offset.z - 150) {
			movement.z = ball[0].transform.position.z - offset.z - 150;
		}
		
		if (GlobalData.cameraType == 0) {
			if (movement.x > 400) {
				movement.x = 400;
			}
			if (movement.x < -400) {
				movement.x = -400;
			}
		} else {
			if (movement.x > 1000) {
				movement.x = 1000;
			}
		}
		// The ±580 z limit applies to the camera position shifted by offset.z.
		if (movement.z > 580 - offset.z) { 
			movement.z = 580 - offset.z;
		}
		
		if (movement.z < -580 - offset.z) {
			movement.z = -580 - offset.z;
		}
                
        camera.transform.position = movement;
		
		processForceBar();
	}
}
