/*
 * Extension methods that pass Hashtable and string-dictionary encoding, and the decoding of JSON
 * text, through MiniJSON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public static class MiniJsonExtensions
{
    public static string toJson( this Hashtable obj )
    {
        return MiniJSON.jsonEncode( obj );
    }

    public static string toJson( this Dictionary<string,string> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }

    /// <summary>
    /// This returns null rather than throwing when the decoded root is not an array, because the as
    /// cast fails quietly.
    /// </summary>
    public static ArrayList arrayListFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as ArrayList;
    }


    public static Hashtable hashtableFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as Hashtable;
    }
}
