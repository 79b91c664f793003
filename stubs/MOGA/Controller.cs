// Stand-in for the MOGA gamepad SDK's Controller: a device whose connection, stick axes and keys the host sets.
// getState(1) is the connection (1 connected); a key reads 0 while pressed.
using System.Collections.Generic;
using UnityEngine;

public class Controller
{
	public static bool connected;
	public static float[] axisValues = new float[2];
	public static HashSet<int> pressed = new HashSet<int>();

	public Controller(AndroidJavaObject controller) { }

	public static AndroidJavaObject getInstance(AndroidJavaObject context) { return context; }

	public void init() { }
	public void exit() { }
	public void onResume() { }
	public void onPause() { }

	public int getState(int state) { return state == 1 && connected ? 1 : 0; }
	public float getAxisValue(int axis) { return axisValues[axis]; }
	public int getKeyCode(int key) { return pressed.Contains(key) ? 0 : 1; }
}
