/*
 * Holds one team's standing counters and writes them out as a single self-closing tag. average
 * collects the ids of teams this team beat, which the head-to-head tie-break uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equipo{
	
	public int id;
	public int puntos;
	public int goles_favor;
	public int goles_contra;
	public int partidos_jugados;
	public int partidos_ganados;
	public int partidos_empatados;
	public int partidos_perdidos;
	public int calidad;
	public List<int> average;
		
	public Equipo(){
	}
	
	public void addAverage(int id){
		if(average == null){
			average=new List<int>();
		}
		average.Add(id);
	}
	
	/// <summary>
	/// Expects average to be built first, as Grupo.SortTeams does; a null list throws here.
	/// </summary>
	public bool winsAverage(int id){
		foreach(int team in average){
			if(team==id)return true;
		}
		return false;
	}

	override public string ToString(){
		// average is not written out.
		return "<equipo id=\""+id.ToString()
				      +"\" puntos=\""+puntos.ToString()
				      +"\" goles_favor=\""+goles_favor.ToString()
				      +"\" goles_contra=\""+goles_contra.ToString()
				      +"\" partidos_jugados=\""+partidos_jugados.ToString()
				      +"\" partidos_ganados=\""+partidos_ganados.ToString()
				      +"\" partidos_empatados=\""+partidos_empatados.ToString()
				      +"\" partidos_perdidos=\""+partidos_perdidos.ToString()
				      +"\" calidad=\""+calidad.ToString()+"\" />";
	}
}
