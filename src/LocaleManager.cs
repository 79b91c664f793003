/*
 * Loads a JSON string table from Resources/locales and looks up texts that may contain [label]
 * placeholders. loadCurrentLocale picks cn or en from the build flag and the system language.
 * Lookups return the key itself when it is missing, so loadLocale must have set the table before
 * any getLiteral call.
 */
using System.Collections.Generic;
using UnityEngine;
using fastJSON;

public class LocaleManager
{
	
	private static Dictionary<string, object> locale;
	
	public static string name = "en";
	
	public static void loadCurrentLocale() {
		
		if (GlobalData.isChinos)
			loadLocale("cn");
		else if (Application.systemLanguage == SystemLanguage.English)
			loadLocale("en");
		else if (Application.systemLanguage == SystemLanguage.Chinese)
			loadLocale("cn");
		else
			loadLocale("en");
		


	}
	
	public static void loadLocale(string locale_name) {
		
		bool loaded_ok = false;
		
		// name is set before the fallback, and the recursive call then sets it again to en.
		name = locale_name;
		
		TextAsset file = (TextAsset)Resources.Load("locales/"+locale_name);
		
		// A missing or unparsable table in another language falls back to en.
		if (file == null && locale_name != "en") {
			loadLocale("en");
			return;
		}
		
		Dictionary<string, object> dic = (Dictionary<string, object>)JsonParser.JsonDecode(file.text, ref loaded_ok);
		// If en itself fails to parse, the table loaded before is kept.
		if (loaded_ok)
			locale = dic;
		else if (locale_name != "en") {
			loadLocale("en");
			return;
		}
		
	}
	
	public static string getLiteral(string key, string lab1, string val1){
		Dictionary<string, string> labels = new Dictionary<string, string>();
		labels.Add(lab1, val1);
		return getLiteral (key, labels);
	}
		
	/// <summary>
	/// The labels must differ, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	public static string getLiteral(string key, string lab1, string val1, string lab2, string val2)
	{
		Dictionary<string, string> labels = new Dictionary<string, string>();
		labels.Add(lab1, val1);
		labels.Add(lab2, val2);
		return getLiteral (key, labels);
	}

	public static string getLiteral(string key, string lab1, string val1, string lab2, string val2, string lab3, string val3)
	{
		Dictionary<string, string> labels = new Dictionary<string, string>();
		labels.Add(lab1, val1);
		labels.Add(lab2, val2);
		labels.Add(lab3, val3);
		return getLiteral (key, labels);
	}

	public static string getLiteral(string key)
	{
		return getLiteral (key, null);
	}

	/// <summary>
	/// Replaces every [label] with its value; for example, [team] wins with team set to Brazil
	/// gives Brazil wins.
	/// </summary>
	public static string getLiteral(string key, Dictionary<string, string> labels) {
		if (!locale.ContainsKey(key))
			return key;
		string val = locale[key].ToString();
		if (val == null)
			val = key;
		
		if (labels != null)
			foreach (string label in labels.Keys) 
				val = val.Replace("[" + label + "]", labels[label]);
		
		return val;
		
	}
	
	
}
