/*
 * Holds one saved tournament: the player's team, the current phase and round, the settings and the
 * list of phases. ToString writes it as nested XML, with each phase and group adding its own
 * element. save and delete use a file in the persistent data folder named from id, which
 * listCompetitions finds again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class Eurocup
{
	public int id;
	public int equipo;
	public int fase;
	public int jornada;
	public int dificultad;
	public int tiempo_partidos;

	public List<Fase> fases;

	public Eurocup () { }

	public static string[] fase_names = new String[] { string.Empty, "Group stage", "Quarter-finals", "Semi-finals", "Final", "Finished"};

	/// <summary>
	/// Shuffles the indexes 0 to 15 with 32 swaps of two random positions, which may be the same
	/// position. It then hands the same order to every group of the first phase.
	/// </summary>
	public void ShuffleTeams(){
		int[] teamMixer = new int[]{ 0,1,2,3,4, 5, 6, 7,  8,  9, 10, 11, 12, 13, 14, 15};
		int a,b,i,tmp;
		System.Random random = new System.Random();
		for (i=0;i<teamMixer.Length*2;i++){
			a = random.Next (teamMixer.Length);
			b = random.Next (teamMixer.Length);
			tmp = teamMixer[b];
			teamMixer[b] = teamMixer[a];
			teamMixer[a] = tmp;
		}
		foreach (Grupo grupo in fases[0].grupos){
			grupo.setNewOrder(teamMixer);
		}
	}

	/// <summary>
	/// The attribute line comes first, then each phase's XML, one per line, all inside a single
	/// eurocopa element.
	/// </summary>
	override public string ToString () {

		string sFase = "<datos id=\""+id+"\" equipo=\""+equipo+"\" fase=\""+fase+"\" jornada=\""+jornada+"\" dificultad=\""+dificultad+"\" tiempo_partidos=\""+tiempo_partidos+"\" />\n";
		foreach (Fase myfase in fases)
		{
			sFase += myfase.ToString ()+"\n";
		}

		return "<eurocopa>\n"+sFase+"</eurocopa>\n";
	}

	public static string[] listCompetitions(){
		return Directory.GetFiles (Application.persistentDataPath, "eurocup*.xml");
	}

	public void save ()
	{
		System.IO.File.WriteAllText (Application.persistentDataPath+"/eurocup"+id+".xml", this.ToString());
	}

	public void delete ()
	{
		System.IO.File.Delete (Application.persistentDataPath+"/eurocup"+id+".xml");
	}

}
