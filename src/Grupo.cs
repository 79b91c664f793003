/*
 * Keeps a group's teams and matchdays, adds played results to the team counters, and sorts the
 * standings. procesarResultadoPartido updates the two teams of a match. SortTeams rebuilds each
 * team's head-to-head list from played matches and orders the teams with CompareEquipos.
 * setNewOrder rewrites slot indices into real team ids across both teams and matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grupo{
	
	public int id;
	public List<Equipo> equipos;
	public List<Jornada> jornadas;
		
	public Grupo(){
	}
	
	public void setNewOrder(int[] idequipos){
		foreach(Equipo e in equipos){
		  e.id=idequipos[e.id];
		}
		foreach(Jornada j in jornadas){
		  j.setNewOrder(idequipos);
		}
	}
	
	public void procesarResultadoPartido(Partido p){
		// Both ids must be in equipos; otherwise dameEquipo returns null and the updates below
		// throw.
		Equipo e1=dameEquipo(p.equipo1);
		Equipo e2=dameEquipo(p.equipo2);
		// A win gives 3 points and a draw gives 1 each: a 2-1 result gives e1 3 points, 2 goals
		// for and 1 against.
		if(p.goles1 > p.goles2){
			e1.partidos_ganados++;
			e2.partidos_perdidos++;
			e1.puntos+=3;
		}else if(p.goles1 == p.goles2){
			e1.partidos_empatados++;
			e2.partidos_empatados++;
			e1.puntos++;
			e2.puntos++;
		}else if(p.goles1 < p.goles2){
			e2.partidos_ganados++;
			e1.partidos_perdidos++;
			e2.puntos+=3;
		}

		e1.goles_favor+=p.goles1;
		e2.goles_favor+=p.goles2;

		e1.goles_contra+=p.goles2;
		e2.goles_contra+=p.goles1;

		e1.partidos_jugados++;
		e2.partidos_jugados++;
	}

	private Equipo dameEquipo(int id){
		foreach(Equipo e in equipos){
			if(e.id == id){
				return e;
			}
		}
		return null;
	}

	private static int CompareEquipos(Equipo x, Equipo y){
		// Order is points, then who beat whom, then goal difference, then goals for. For example,
		// if the teams are level on points, x comes first when it won any played match against y.
		if(x.id == y.id)return 0;
		//1- Puntos
		if(x.puntos > y.puntos)return -1;
		if(x.puntos < y.puntos)return 1;
		//2- Average
		if(x.winsAverage(y.id)) return -1;
		if(y.winsAverage(x.id)) return 1;
		//4- Diferencia de goles
		if((x.goles_favor - x.goles_contra) > (y.goles_favor - y.goles_contra))return -1;
		if((x.goles_favor - x.goles_contra) < (y.goles_favor - y.goles_contra))return 1;
		//5- Goles a favor
		if(x.goles_favor > y.goles_favor)return -1;
		if(x.goles_favor < y.goles_favor)return 1;		
		return 0;
	}

	public void SortTeams(){
		foreach(Equipo team in equipos){
			// Rebuilt from scratch on each call, counting only wins in played matches; draws add
			// nothing.
			team.average=new List<int>();
			foreach(Jornada j in jornadas){
				foreach(Partido m in j.partidos){
					if(m.jugado == 1){
						if(m.equipo1 == team.id){
							if(m.goles1 > m.goles2){
								team.addAverage(m.equipo2);
							}
						}else if(m.equipo2 == team.id){
							if(m.goles2 > m.goles1){
								team.addAverage(m.equipo1);
							}
						}
					}
				}
			}
		}		

		equipos.Sort(CompareEquipos);
	}
	
	override public string ToString(){
		string equipos_string="<equipos>\n";
		string jornadas_string="</equipos>\n<jornadas>\n";
		
		foreach(Equipo e in equipos){
			equipos_string+=e.ToString()+"\n";
		}
		
		foreach(Jornada j in jornadas){
			jornadas_string+=j.ToString()+"\n";
		}
		jornadas_string+="</jornadas>\n";
		
		return "<grupo id=\""+id.ToString()+"\">\n"+equipos_string+jornadas_string+"</grupo>";
	}
}
