// Stand-in for the Facebook SDK sample's GameStateManager: the signed-in player's name and picture.
using UnityEngine;

public class GameStateManager
{
	public static string Username;

	public static Texture UserTexture;
}
