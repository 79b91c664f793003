// Stand-in for the touch joystick: position is where a touch on the left half of the screen lies from the
// stick's centre, up to 1 in each direction (x right, y up).
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;

	void Update()
	{
		position = Vector2.zero;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 p = Input.GetTouch(i).position;
			if (p.x >= Screen.width / 2) continue;
			float range = Screen.height * 0.15f;
			Vector2 d = (p - new Vector2(Screen.width * 0.15f, Screen.height * 0.25f)) * (1f / range);
			position = d.magnitude > 1 ? d * (1f / d.magnitude) : d;
		}
	}
}
