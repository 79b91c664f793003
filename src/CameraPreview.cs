/*
 * Plays this object's animation with the object and its children active, then deactivates it and
 * stops the animation on the first touch, axis or button input, or after eight real-time seconds.
 */
using UnityEngine;

public class CameraPreview : MonoBehaviour {
    float timeNow;

    public CameraPreview(){
    }

    void Start(){
        transform.gameObject.SetActiveRecursively(true);
        animation.Play();
        // Real time keeps the eight-second timeout counting even when the time scale is zero.
        timeNow = Time.realtimeSinceStartup;
    }
    
    void Update () 
    {
        if((Input.touchCount > 0 || CustomInputManager.GetAxis("X", 0) != 0 || CustomInputManager.GetAxis("Y", 0) != 0 || CustomInputManager.GetButton("O", 0))){
			transform.gameObject.SetActiveRecursively(false);
			animation.Stop();
        }else{            
			if(Time.realtimeSinceStartup - timeNow > 8){
				transform.gameObject.SetActiveRecursively(false);
				animation.Stop();
			}
        }
    }

}
