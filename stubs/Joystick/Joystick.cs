// Stand-in for the touch joystick: position is where a touch on the left half of the screen lies from the
// stick's centre, up to 1 in each direction (x right, y up). The centre and reach are those of the border the
// game draws for a 160 dpi screen: centre 120, 120 from the bottom-left corner, reach 80.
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
			Vector2 d = (p - new Vector2(120, 120)) * (1f / 80);
			position = d.magnitude > 1 ? d * (1f / d.magnitude) : d;
		}
	}
}
