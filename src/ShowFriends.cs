/*
 * Receives click messages on its GameObject and takes no action on them.
 */
using UnityEngine;

public class ShowFriends : MonoBehaviour
{
	void OnClick()
	{
	}
}
