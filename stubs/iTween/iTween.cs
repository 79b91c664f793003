// Stand-in for the iTween tweening library: ValueTo runs a float or Rect from one value to another over time,
// after a delay, eased, and sends onstart, onupdate (with the value) and oncomplete to the target as messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	float Number(string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Send(string key, object value)
	{
		if (args.Contains(key)) gameObject.SendMessage((string)args[key], value);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0), time = Convert.ToSingle(args["time"]);
		if (elapsed < delay) return;
		if (!begun) { begun = true; Send("onstart", null); }
		float t = Math.Min(1, (elapsed - delay) / time);
		Send("onupdate", Value(Ease((string)args["easetype"], t)));
		if (t < 1) return;
		Destroy(this);
		Send("oncomplete", null);
	}

	object Value(float e)
	{
		if (args["from"] is Rect)
		{
			Rect a = (Rect)args["from"], b = (Rect)args["to"];
			return new Rect(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.width + (b.width - a.width) * e, a.height + (b.height - a.height) * e);
		}
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		return from + (to - from) * e;
	}

	static float Ease(string type, float t)
	{
		switch (type)
		{
			case "easeInQuad": return t * t;
			case "easeOutQuad": return 1 - (1 - t) * (1 - t);
			case "easeOutCubic": return 1 - (float)Math.Pow(1 - t, 3);
			case "easeInQuint": return (float)Math.Pow(t, 5);
			case "easeOutElastic": return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
			// A missing easetype runs linearly in this stub, whereas iTween uses easeOutExpo when
			// none is given.
			default: return t;
		}
	}
}
