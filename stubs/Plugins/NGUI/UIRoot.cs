// Stand-in for NGUI's UIRoot: the top of a UI hierarchy. The enabled roots are listed so that a
// message (Localization's "OnLocalize") can be broadcast to every UI.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in list.ToArray())
		{
			if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
