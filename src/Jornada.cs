/*
 * Groups one matchday's matches and writes them inside a single tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Jornada{

	public int id;
	public List<Partido> partidos;
		
	public Jornada(){
	}
	
	override public string ToString(){
		string partidos_string=string.Empty;
		foreach(Partido partido in partidos){
			partidos_string+=partido.ToString()+"\n";
		}
		
		return "<jornada id=\""+id.ToString()+"\">\n"+partidos_string+"</jornada>";
	}
	
	/// <summary>
	/// Treats each team field as an index into idequipos: with idequipos {7,3}, an equipo1 of 0
	/// becomes 7. Calling it again remaps the ids that are already mapped.
	/// </summary>
	public void setNewOrder(int[] idequipos){
		foreach(Partido p in partidos){
			p.equipo1=idequipos[p.equipo1];
			p.equipo2=idequipos[p.equipo2];
		}
	}
}
