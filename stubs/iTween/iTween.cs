// Stand-in for iTween's ValueTo: after the delay it sends the "onupdate" method the interpolated int values over
// "time" seconds (the last one is "to"), then sends "oncomplete" to its target, both by name.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		new Task(Run(target, args));
	}

	private static IEnumerator Run(GameObject target, Hashtable args)
	{
		float delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		int from = System.Convert.ToInt32(args["from"]);
		int to = System.Convert.ToInt32(args["to"]);
		var updateTarget = (args["onupdatetarget"] as GameObject) ?? target;
		var completeTarget = (args["oncompletetarget"] as GameObject) ?? target;
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
		{
			Send(updateTarget, args["onupdate"] as string, Mathf.RoundToInt(Mathf.Lerp(from, to, elapsed / time)));
			yield return null;
		}
		Send(updateTarget, args["onupdate"] as string, to);
		Send(completeTarget, args["oncomplete"] as string, null);
	}

	private static void Send(GameObject target, string method, object value)
	{
		if (target != null && !string.IsNullOrEmpty(method))
		{
			target.SendMessage(method, value);
		}
	}
}
