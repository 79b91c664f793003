/*
 * Holds a pair of 2D corner points, min and max, both starting at zero.
 */
using UnityEngine;


[RequireComponent (typeof(GUITexture))]

public class Boundary
{	
	public Vector2 min = Vector2.zero;	
	public Vector2 max = Vector2.zero;
}
