using UnityEngine;

public static class GizmosExt
{
	/// <summary>
	/// Draws a cube turned by rotation, through Gizmos.matrix.
	/// </summary>
	public static void DrawCube(Vector3 center, Vector3 size, Quaternion rotation, bool wire)
	{
		var matrix = Gizmos.matrix;
		Gizmos.matrix = Matrix4x4.TRS(center, rotation, Vector3.one);
		if (wire)
		{
			Gizmos.DrawWireCube(Vector3.zero, size);
		}
		else
		{
			Gizmos.DrawCube(Vector3.zero, size);
		}
		Gizmos.matrix = matrix;
	}
}
