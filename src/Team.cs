/*
 * A plain record of a team's id, name, texture, skin, flag, level, tactic name, x, y and open
 * flag, all set by the constructor.
 */
using UnityEngine;


public class Team {
	public int id;
	public string name;
	public string texture;
	public int skin;
	public string flag;
	public int level;
	public string tactic;
	public int x;
	public int y;
	public bool open;

	
	public Team(int i, string n, string t, int s, string f, int l, string tac, int cx, int cy, bool o ) 
	{
		id = i;
		name = n;
		texture = t;
		skin = s;
		flag = f;
		level = l;
		tactic = tac;
		x = cx;
		y = cy;
		open = o;
	}
} 
