/*
 * Stores one match between two team ids, can simulate its score, and reports the winner or the
 * loser, with penalties deciding a drawn score.
 */
using UnityEngine;
using System;

public class Partido{

	/// <summary>
	/// Shared by every match, so all results come from one random sequence.
	/// </summary>
	private static System.Random random=new System.Random();

	public int id;
	public int equipo1;
	public int equipo2;
	public int goles1;
	public int goles2;
	public int jugado;
	public int ganador_penaltis;

	public Partido(){
	}
	
	override public string ToString(){
		return "<partido id=\""+id.ToString()
				  +"\" equipo1=\""+equipo1.ToString()
				  +"\" equipo2=\""+equipo2.ToString()
				  +"\" goles1=\""+goles1.ToString()
				  +"\" goles2=\""+goles2.ToString()
				  +"\" jugado=\""+jugado.ToString()
				  +"\" ganador_penaltis=\""+ganador_penaltis.ToString()+"\" />";
	}
	
	public void playRandomMatch(int level1, int level2){
		// Goals fall in 0 to 2*level+1: level 2 calls Next(6), which gives 0 to 5.
		goles1=random.Next((level1+1)*2);
		goles2=random.Next((level2+1)*2);
		if(goles1==goles2){
			// Only a drawn score sets a penalty winner, either 1 or 2.
			ganador_penaltis=random.Next(2)+1;
		}
		jugado=1;
	}

	public int getPerdedor(){
		if(goles1>goles2){
			return equipo2;
		}else if(goles2>goles1){
			return equipo1;
		}else if(ganador_penaltis==1){
			return equipo2;
		}else {
			return equipo1;
		}
	}

	public int getGanador(){
		if(goles1>goles2){
			return equipo1;
		}else if(goles2>goles1){
			return equipo2;
		}else if(ganador_penaltis==1){
			return equipo1;
		}else {
			return equipo2;
		}
	}
}
