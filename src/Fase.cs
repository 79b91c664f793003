/*
 * Writes one tournament phase as a fase element holding its groups when the group list is set, and
 * its matches otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fase
{
	public int id;

	public List<Grupo> grupos;
	public List<Partido> partidos;

	public Fase () { }

	override public string ToString () {
		string sFase = string.Empty;

		if (grupos!=null)
		{
			foreach (Grupo grupo in grupos)
			{
				sFase += grupo.ToString ()+"\n";
			}

		}
		else{
			foreach (Partido partido in partidos)
			{
				sFase += partido.ToString()+"\n";
			}

		}
		return "<fase id=\""+id+"\">\n"+sFase+"</fase>";
	}
}
