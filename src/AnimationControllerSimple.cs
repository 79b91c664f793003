/*
 * Plays a looping pose on a display character, using selectionScreen01 when the model has that
 * clip and idle otherwise, and each frame snaps an optional ball to ballRoot so it follows that
 * transform.
 */
using UnityEngine;

public class AnimationControllerSimple : MonoBehaviour {
	
	public Transform ballRoot;
	public GameObject ball;

	// Use this for initialization
	void Start ()
	{
		// animation config
		animation.wrapMode = WrapMode.Once;
		
		if (animation["selectionScreen01"] != null)  {
			animation["selectionScreen01"].wrapMode = WrapMode.Loop;
			
			animation["selectionScreen01"].layer = -1;
			
			animation.CrossFade("selectionScreen01");
		} else {
			animation["idle"].wrapMode = WrapMode.Loop;
			
			animation["idle"].layer = -1;
			
			animation.CrossFade("idle");
		}
		
	}
	
	public void Update ()
	{
		if (ball != null)  {
			ball.transform.position = ballRoot.position;
			ball.transform.rotation = ballRoot.rotation;
		}
	}
}
