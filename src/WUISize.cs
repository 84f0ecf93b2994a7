/*
 * Stores a bounds box, drawn in the editor as a blue wireframe.
 */
using UnityEngine;

public class WUISize : MonoBehaviourExt
{
	public Bounds sizeBounds;
	
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(this.transform.position + this.sizeBounds.center, this.sizeBounds.size);
	}
}
