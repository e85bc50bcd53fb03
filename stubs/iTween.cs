// Stand-in for the iTween tweening library: Hash, and ValueTo for a Vector2 that eases
// (easeOutCubic) from "from" to "to" over "time" seconds, sending "onupdate" the value each frame
// and "oncomplete" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		easeOutCubic
	}

	private Hashtable args;
	private float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1, elapsed / (float) args["time"]);
		float eased = 1 - (1 - t) * (1 - t) * (1 - t);
		Vector2 from = (Vector2) args["from"];
		Vector2 to = (Vector2) args["to"];
		gameObject.SendMessage((string) args["onupdate"], new Vector2(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased));
		if (t >= 1)
		{
			gameObject.SendMessage((string) args["oncomplete"], null);
			Destroy(this);
		}
	}
}
