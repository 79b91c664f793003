/*
 * Reads gamepad input either from an Android controller object or from Unity's named joystick axes
 * and buttons, and warns when the pad disconnects. One persistent instance creates the static
 * controller in Awake and forwards focus and quit events to it. existsMOGA sets isMOGA, which
 * chooses the path GetAxis and GetButton take, and GetAxis raises the alert that OnGUI draws.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class CustomInputManager : MonoBehaviour {
	
	private static Controller mController;
	private static CustomInputManager instance;
	private bool mFocused;
	public static bool isMOGA=false;
	public static bool wasConnected=false;
	public static bool alert_showing=false;
	public static float alert_time=0.0f;
	
	public void Awake()
	{
	    // Keeps one instance across scene loads: a later copy destroys its own GameObject and
	    // returns before touching the controller.
	    if (instance != null && instance != this) 
		{
	        Destroy(this.gameObject);
	        return;
	    } 
		else 
		{
	        instance = this;
	    }
	    DontDestroyOnLoad(this.gameObject);
		
		isMOGA=false;
		wasConnected=false;
		alert_showing=false;

		// Needs Android, and mController must exist before any static reader is called.
		AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jContext = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		mController = new Controller(Controller.getInstance(jContext));
		mController.init();
		existsMOGA();
	}
	
	private void OnApplicationFocus(bool focus) {
		mFocused = focus;
		if(mFocused){
			resumeController();
		}else{
			pauseController();
		}
	}

	void OnApplicationQuit () {
		if (mController != null) {
			mController.exit();
			mController = null;
		}
	}
	
	void resumeController() {
		if (mController != null) {
			mController.onResume();
		}
	}
	
	void pauseController() {
		if(mController != null){
			mController.onPause();
		}
	}

	public static bool existsMOGA() 
	{ 
		int state = mController.getState(1);	
		int version = mController.getState(4);
		
		// Any connected pad sets isMOGA, whatever its version; when the pad is not connected,
		// isMOGA keeps its previous value.
		if(state == 1){//PAD IS CONNECTED
		  if(version == 0){
			  //PAD 1
			  isMOGA=true;
	          return true;
		  }else if(version == 1){
			  //PAD 2
			  isMOGA=true;
			  return true;
		  }else{
			  //PORTABLE MODE
			  isMOGA=true;
			  return true;
		  }
		}

	    return false; // no gamepad could be found
	}

	public static int getPadVersion() 
	{ 
		int state = mController.getState(1);	
		int version = mController.getState(4);
		if(state == 1){//PAD IS CONNECTED
		    return version;
		}
		return 0;
	}
	
	void OnGUI(){
		if(alert_showing == true){
			GuiStaticFunctions.default_color=Color.red;
	        GuiStaticFunctions.showLabel(0,0,Screen.width,Screen.height*0.7f,30,LocaleManager.getLiteral("JOYSTICK DISCONNECTED"),true);
			
			// Hides the warning four seconds after GetAxis stamped alert_time.
			if (Time.time - alert_time > 4.0f){
				alert_showing=false;
			}
		}
	}

	public static float GetAxis(string ax, int joy = 0){
		if(isMOGA){
		    int state = mController.getState(1);
			if(state == 1){
				//EL MANDO ESTA CONECTADO
				wasConnected=true;
				// Stick and d-pad values add up, so a full stick of 1.0 plus a pressed d-pad of 1
				// gives 2.0.
				if(ax=="X"){
					return mController.getAxisValue(0)+getDPadXMOGA();
				}else{
					return mController.getAxisValue(1)+getDPadYMOGA();
				}
			}else{
				//EL MANDO SE HA DESCONECTADO
				if(wasConnected){
					alert_showing=true;
					alert_time=Time.time;
					wasConnected=false;
				}
				return 0.0f; // no input could be returned
			}
		}else{
			// For joy 1 and ax "X" this sums the axes "Joy1X" and "Joy1Xp", so both names must
			// exist in Unity's Input Manager.
			return Input.GetAxis("Joy"+joy+ax)+Input.GetAxis("Joy"+joy+ax+"p");
		}
	}
	
	public static int getDPadXMOGA(){
		// A key code reading 0 counts as pressed; the -1 check comes first, so it wins when both
		// keys read 0.
		if(mController.getKeyCode(21)==0){
			return -1;
		}
		if(mController.getKeyCode(22)==0){
			return 1;
		}
		return 0;
	}
	
	public static int getDPadYMOGA(){
		if(mController.getKeyCode(20)==0){
			return 1;
		}
		if(mController.getKeyCode(19)==0){
			return -1;
		}
		return 0;
	}
	
	public static bool GetButton(string but, int joy = 0){
		if(isMOGA){
		    int state = mController.getState(1);
			if(state == 1){
				if(but=="O"){
					return mController.getKeyCode(96)==0;
				}else if(but=="A"){
					return mController.getKeyCode(97)==0;
				}else if(but=="S"){
					return mController.getKeyCode(108)==0;
				}
				return false;
			}else{
				return false;
			}
		}else{
			return Input.GetButton("Joy"+joy+but);
		}
	}
}
