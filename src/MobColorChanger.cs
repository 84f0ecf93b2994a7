/*
 * An empty component with only a default constructor, so it adds no behaviour to its object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class MobColorChanger : MonoBehaviour
{
	public MobColorChanger()
	{
	}
}
