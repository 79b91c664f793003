/*
 * Reads phone tilt each frame and turns it into a 2D direction, which it passes to the native
 * StrikerLogic setAccelerometer. It also draws a ball icon with a pointer showing that direction.
 * Tilt is only active while GlobalData.forceBall is at least 15; below that it sends zero. When
 * forceBall is 0 it also re-arms calibration, so the first active frame records the current tilt
 * as the y offset.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class accelerometerController : MonoBehaviour {

	Texture2D ball;
	Rect ballRect;
	GUIStyle ballStyle;
	
	Texture2D pointer;
	Rect pointerRect;
	GUIStyle pointerStyle;
	
	Vector2 accelDirOffset= new Vector2();
	Vector2 accelDir = new Vector2();
	Vector2 accelDirLast = new Vector2();

	[DllImport ("StrikerLogic")]
	static extern void setAccelerometer( float x, float y);

	bool setOffset = true;
    
	void Start () {
		// A square 10% of the screen width wide, placed near the top-right corner, with margins
		// derived from the width and height.
		ballRect = new Rect(Screen.width-Screen.width*0.1f-4*Screen.height*0.01f-Screen.width*0.1f*199/136,
					Screen.height*0.01f+Screen.width*0.1f*189/136-Screen.width*0.1f,
					Screen.width*0.1f,Screen.width*0.1f);
		ball = (Texture2D) Resources.Load("strikerGui/strikerHUD/proporcions", typeof(Texture2D) );
		
		ballStyle = new GUIStyle();
		ballStyle.normal.background = ball;

		pointerRect = new Rect(ballRect.xMin,ballRect.yMin,Screen.width*0.05f,Screen.width*0.05f);
		pointer = (Texture2D) Resources.Load("strikerGui/strikerHUD/pointer", typeof(Texture2D) );
		
		pointerStyle = new GUIStyle();
		pointerStyle.normal.background = pointer;
		
		this.accelDir = new Vector2();
		this.accelDirOffset = new Vector2();
		this.accelDirLast = Vector2.zero;

	}
	
	/// <summary>
	/// The incoming values are ignored; the result is always the negated raw acceleration x and y.
	/// </summary>
	Vector2 normalizeAccel(Vector2 orig) {
		orig.x = (-1.0f) * Input.acceleration.x;
		orig.y = (-1.0f) * Input.acceleration.y;

		return orig;
	}
	
	Vector2 normalizeAccelOffset(Vector2 orig) {
		orig = normalizeAccel(orig);
		// Only y is calibrated against the offset; x stays absolute.
		orig.y -= this.accelDirOffset.y;

		//limitamos intervalo
		if (orig.y < -0.5f) orig.y = -0.5f;
		// Clamps to ±0.5, then doubling maps the result to ±1. Example: raw y 0.3 with offset 0.1
		// gives 0.2, which doubles to 0.4.
		if (orig.y > 0.5f) orig.y = 0.5f;
		
		if (orig.x < -0.5f) orig.x = -0.5f;
		if (orig.x > 0.5f) orig.x = 0.5f;
				
		//y lo reescalamos
		orig.x*= 2.0f;
		orig.y*= 2.0f;

		//evitamos ruido pequeño
		if (Mathf.Abs(orig.x - this.accelDirLast.x) < 0.1f) orig.x = this.accelDirLast.x;
		if (Mathf.Abs(orig.y - this.accelDirLast.y) < 0.1f) orig.y = this.accelDirLast.y;
		this.accelDirLast.x = orig.x;
		this.accelDirLast.y = orig.y;
		return orig;
	}
	void OnGUI() {
		if (GlobalData.forceBall < 15) return;
		
		GUI.Label (ballRect, string.Empty, ballStyle);
		// Centres the pointer on the ball; at ±1 it reaches the ball's edge. x moves opposite to
		// the direction and y moves with it.
		pointerRect.x = ballRect.x + ballRect.width*0.5f -pointerRect.width*0.5f - this.accelDir.x*ballRect.width*0.5f;
		pointerRect.y = ballRect.y + ballRect.height*0.5f -pointerRect.height*0.5f + this.accelDir.y*ballRect.height*0.5f;
		GUI.Label (pointerRect, string.Empty, pointerStyle);
	}

	void Update() {
		// Zero force means no shot is being set up, so the next active frame will recalibrate.
		if (GlobalData.forceBall == 0) {
			accelerometerController.setAccelerometer(0.0f,0.0f);
			this.setOffset = true;
			return;
		}
		
		if (GlobalData.forceBall < 15) {
			accelerometerController.setAccelerometer(0.0f,0.0f);
			return;
		}
		
		if (this.setOffset) {
			this.accelDirOffset = normalizeAccel(this.accelDirOffset);
			this.setOffset = false;
		}
		this.accelDir = normalizeAccelOffset(this.accelDir);
		// The native side receives the negated direction.
		accelerometerController.setAccelerometer(-1.0f * this.accelDir.x, -1.0f * this.accelDir.y);
	}
}
