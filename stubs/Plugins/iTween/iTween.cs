// Stand-in for iTween: MoveTo adds an iTween component to the object, which moves its
// transform.position to "position" over "time" seconds (easeInExpo, the only ease the game asks
// for) and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInExpo,
	}

	Vector3 from;
	Vector3 to;
	float time = 1f;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		if (args.ContainsKey("time"))
			tween.time = Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		// easeInExpo, the only ease the game asks for.
		float e = t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		transform.position = from + (to - from) * e;
		if (t >= 1f)
		{
			transform.position = to;
			Destroy(this);
		}
	}
}
