// Stand-in for iTween: MoveTo puts the object at once where it would end; frames are not drawn
// here, so there is no easing to see.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { spring }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var position = args["position"];
		target.transform.position = position is Transform transform ? transform.position : (Vector3)position;
	}
}
