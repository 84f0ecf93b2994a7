// Stand-in for FingerGestures' TBInputManager: keeps the cameras through which fingers reach the
// gesture components.
using System.Collections.Generic;
using UnityEngine;

public class TBInputManager
{
	static readonly List<Camera> cameras = new List<Camera>();

	public static void AddCamera(Camera cam)
	{
		if (!cameras.Contains(cam))
			cameras.Add(cam);
	}

	public static void RemoveCamera(Camera cam)
	{
		cameras.Remove(cam);
	}
}
