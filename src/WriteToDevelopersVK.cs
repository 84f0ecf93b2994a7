using UnityEngine;

/// <summary>
/// A click opens the VK page through FBUtil.OpenVK.
/// </summary>
public class WriteToDevelopersVK : MonoBehaviour {
	void OnClick()
	{
		FBUtil.OpenVK();
	}
}
