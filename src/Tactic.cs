/*
 * Builds named formations of ten x,y positions from bundled binary text assets, loading them once
 * into a shared global array.
 */
using UnityEngine;

public class Tactic {
	public int [] positionsx;
	public int [] positionsy;
	public string name;
	
	public Tactic ( string n){
		name = n;
		positionsx = new int[10];
		positionsy = new int[10];
	}
	public Tactic(TextAsset ta)
	{
		name = ta.name;
		positionsx = new int[10];
		positionsy = new int[10];
		
		byte[] bytes = ta.bytes;
		
		int index  = 9;
		
		// Scanning skips nine leading bytes and the last eleven, and reads the rest in 35-byte
		// blocks, one per position.
		for (int i = index ; i < bytes.Length - 11; i++) {
			int x = (bytes [i] & 0xf0)>> 4;
			int y = (bytes [i] & 0x0f);
			
			int conta = i - index;
			int block = (int)Mathf.Floor(conta/35);
			int blockx = conta % 5 + 1;
			int blocky = (int) (Mathf.Floor((conta % 35)/5)+1);
			
			// Only offset 17 in each block (row 4, column 3 of a five-wide grid) is kept. For
			// example, block 1 reads byte 9+35+17=61. The high nibble is x and the low nibble is
			// y, so each is 0 to 15.
			if (blocky == 4 && blockx == 3 && block < 10){ 
				positionsx[block] = x;
				positionsy[block] = y;
			}
		}
	}


	public static Tactic[] loadTactics()
	{
		if (GlobalData.tactics != null)
			return GlobalData.tactics;
		
		Tactic[] tacticsArr;
		
		Object[] l = Resources.LoadAll("newTactics");
		
		tacticsArr = new Tactic[l.Length];
		
		int i = 0;
		
		foreach (Object o in l)
		{
			tacticsArr[i] = new Tactic((TextAsset)o);
			i++;
		}
		GlobalData.tactics = tacticsArr;
		return tacticsArr;
	}
}
