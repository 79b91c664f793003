using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

public class XMLParser : MonoBehaviour
{
#if UNITY_IOS
    private const string library = "__Internal";
#else
    private const string library = "XMLLogic";
#endif
    [DllImport(library)]
    private static extern bool asciende();
    [DllImport(library)]
    private static extern int getValor(byte[] atributeName, int atributeLength, byte[] result);
    [DllImport(library)]
    private static extern int getNombre(byte[] result);
    [DllImport(library)]
    private static extern bool desciende();
    [DllImport(library)]
    private static extern bool avanza();

#if UNITY_IOS
    [DllImport("__Internal")]
    private static extern void initXML(byte[] xml, int length);

    [DllImport("__Internal")]
    private static extern bool goToChild(byte[] name, int length);

    [DllImport("__Internal")]
    private static extern bool goToNextChild();

    [DllImport("__Internal")]
    private static extern int getValue(byte[] atributeName, int atributeLength, byte[] result);

    [DllImport("__Internal")]
    private static extern bool goToParent();

    [DllImport("__Internal")]
    private static extern void goToRoot();

    [DllImport("__Internal")]
    private static extern int getChildName(byte[] result);

    [DllImport("__Internal")]
    private static extern bool goDeep();

#else

    [DllImport("XMLLogic")]
    private static extern bool initXML(byte[] xml, int length);

    [DllImport("XMLLogic")]
    private static extern bool goToChild(byte[] name, int length);

    [DllImport("XMLLogic")]
    private static extern bool goToNextChild();

    [DllImport("XMLLogic")]
    private static extern int getValue(byte[] atributeName, int atributeLength, byte[] result);

    [DllImport("XMLLogic")]
    private static extern bool goToParent();

    [DllImport("XMLLogic")]
    private static extern void goToRoot();

    [DllImport("XMLLogic")]
    private static extern int getChildName(byte[] result);

    [DllImport("XMLLogic")]
    private static extern bool goDeep();
#endif

    private static string xml = string.Empty;
    private static byte[] result = new byte[1024];
    private static System.Text.ASCIIEncoding enc = null;
    private static System.Text.ASCIIEncoding encoding = null;

    private static byte[] StrToByteArray(string str)
    {
        return encoding.GetBytes(str);
    }

    private static string ByteArrayToStr(byte[] dBytes, int size)
    {
        return enc.GetString(dBytes).Substring(0, size);
    }

    private static byte[] loadXML(string fileName)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        return textAsset.bytes;
    }

    private static void StartEncoders()
    {
        if (enc == null)
        {
            enc = new ASCIIEncoding();
            encoding = new ASCIIEncoding();
        }
    }

    public static Team[] loadTeams()
    {
        if (GlobalData.teams != null)
        {
            return GlobalData.teams;
        }

        int size;
        List<Team> teams = new List<Team>();
        StartEncoders();
        byte[] bytes = loadXML("db/countries");
        initXML(bytes, bytes.Length);
        size = getChildName(result);
        string childName = ByteArrayToStr(result, size);
        size = getValue(StrToByteArray("name"), 4, result);
        string nameValue = ByteArrayToStr(result, size);

        while (goToNextChild())
        {
            size = getChildName(result);
            childName = ByteArrayToStr(result, size);
            size = getValue(StrToByteArray("name"), 4, result);
            nameValue = ByteArrayToStr(result, size);
        }

        goToRoot();

        do
        {
            Team team = loadTeam();
            teams.Add(team);
        } while (goToNextChild());

        GlobalData.teams = teams.ToArray();
        return GlobalData.teams;
    }

    private static string getValueString(string label)
    {
        int size = getValue(StrToByteArray(label), label.Length, result);
        return ByteArrayToStr(result, size);
    }

    private static int getValueInt(string label)
    {
        string s = getValueString(label);

        if (s == null || s == string.Empty)
        {
            return 0;
        }
        else
        {
            return int.Parse(s);
        }
    }

    private static Team loadTeam()
    {
        int id = getValueInt("id");
        string name = getValueString("name");
        string country = getValueString("texture");
        int skin = getValueInt("skin");
        string flag = getValueString("flag");
        int level = getValueInt("level");
        string tacticPath = getValueString("tactic");
        int x = getValueInt("x");
        int y = getValueInt("y");
        bool open = (getValueInt("open") == 1);

        return new Team(id, name, country, skin, flag, level, tacticPath, x, y, open);
    }

    public static string dameNombre(){
		int size = getNombre(result);
        return ByteArrayToStr(result, size);
	}

    public static int dameAttr(string h)
    {
        int size = getValor(StrToByteArray(h), h.Length, result);
        int value = 0;
        try
        {
            value = Convert.ToInt32(ByteArrayToStr(result, size));
        }
        catch
        { }

        return value;
    }

    public static Eurocup loadDefaultEurocup()
    {
        byte[] bytes = loadXML("db/eurocup");
        return loadEurocup(bytes);
    }

    public static Eurocup loadSavedEurocup(string path)
    {
        byte[] bytes = File.ReadAllBytes(path);
        return loadEurocup(bytes);
    }

    public static Eurocup loadEurocup(byte[] xmlPointer)
    {
        Eurocup res = new Eurocup();
        StartEncoders();
        initXML(xmlPointer, xmlPointer.Length);

        List<Fase> fases = new List<Fase>();
        res.fases = fases;

        desciende();
        res.id = dameAttr("id");
        res.equipo = dameAttr("equipo");
        res.dificultad = dameAttr("dificultad");
        res.fase = dameAttr("fase");
        res.jornada = dameAttr("jornada");
        res.tiempo_partidos = dameAttr("tiempo_partidos");

        avanza();

        Fase fase = new Fase();
        fase.id = dameAttr("id");
        fases.Add(fase);

        desciende();
        List<Grupo> grupos = new List<Grupo>();
        do
        {
            Grupo grupo = new Grupo();

            grupo.id = dameAttr("id");

            grupos.Add(grupo);
            desciende();
            desciende(); //nos metemos en equipos
            List<Equipo> equipos = new List<Equipo>();
            do
            {
                Equipo equipo = new Equipo();
                equipo.goles_contra = dameAttr("goles_contra");
                equipo.goles_favor = dameAttr("goles_favor");
                equipo.id = dameAttr("id");
                equipo.partidos_empatados = dameAttr("partidos_empatados");
                equipo.partidos_ganados = dameAttr("partidos_ganados");
                equipo.partidos_jugados = dameAttr("partidos_jugados");
                equipo.partidos_perdidos = dameAttr("partidos_perdidos");
                equipo.puntos = dameAttr("puntos");
                equipo.calidad = dameAttr("calidad");
                equipos.Add(equipo);
            } while (avanza());

            asciende(); //sube a partidos
            avanza(); //salta a jornada
            desciende(); //ponte a jornadas
            List<Jornada> jornadas = new List<Jornada>();
            do
            {
                Jornada jornada = new Jornada();
                jornada.id = dameAttr("id");
                jornadas.Add(jornada);
                desciende();
                List<Partido> partidos = new List<Partido>();
                do
                {
                    Partido partido = new Partido();
                    partido.equipo1 = dameAttr("equipo1");
                    partido.equipo2 = dameAttr("equipo2");
                    partido.goles1 = dameAttr("goles1");
                    partido.goles2 = dameAttr("goles2");
                    partido.id = dameAttr("id");
                    partido.jugado = dameAttr("jugado");
                    partidos.Add(partido);
                } while (avanza());
                asciende(); // volvemos a jornadas
                jornada.partidos = partidos;
            } while (avanza());

            asciende(); //volvemos a partidos
            grupo.equipos = equipos;
            grupo.jornadas = jornadas;
            asciende(); //volvemos a equipos
        } while (avanza()); //siguiente grupo
        fase.grupos = grupos;
        asciende(); //subir a grupos
        avanza();   //saltamos a eliminatoria
        do
        {
            fase = new Fase();
            fase.id = dameAttr("id");
            fases.Add(fase);
            desciende();
            List<Partido> partidos = new List<Partido>();
            do
            {
                Partido partido = new Partido();
                partido.equipo1 = dameAttr("equipo1");
                partido.equipo2 = dameAttr("equipo2");
                partido.goles1 = dameAttr("goles1");
                partido.goles2 = dameAttr("goles2");
                partido.id = dameAttr("id");
                partido.jugado = dameAttr("jugado");
                partido.ganador_penaltis = dameAttr("ganador_penaltis");
                partidos.Add(partido);
            } while (avanza());

            asciende(); //volvemos a eliminatorias
            fase.partidos = partidos;
        } while (avanza()); //siguiente eliminatoria
        return res;
    }
}
