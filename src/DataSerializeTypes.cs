using System;
using UnityEngine;

/// <summary>
/// Marks a public field or property that DataSerializer&lt;T&gt; saves and loads. type, when set,
/// is the type the value is stored as (a SkillId as int).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DataIndex : Attribute
{
	public int index;
	public Type type;

	public DataIndex(int index)
	{
		this.index = index;
	}

	public DataIndex(int index, Type type)
	{
		this.index = index;
		this.type = type;
	}
}

/// <summary>
/// Marks an int or float member (or a list of them) that DataSerialize.CorrectIt shifts by the
/// time corrector on load.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class TimeStamp : Attribute
{
	public enum OperationType
	{
		Plus,
		Substract
	}

	public OperationType operationType;
}

/// <summary>
/// Vector2 as BinaryFormatter can store it.
/// </summary>
[Serializable]
public class SVector2
{
	public float x;
	public float y;

	public SVector2(Vector2 v)
	{
		this.x = v.x;
		this.y = v.y;
	}

	public Vector2 toVector2()
	{
		return new Vector2(this.x, this.y);
	}
}

/// <summary>
/// Vector3 as BinaryFormatter can store it.
/// </summary>
[Serializable]
public class SVector3
{
	public float x;
	public float y;
	public float z;

	public SVector3(Vector3 v)
	{
		this.x = v.x;
		this.y = v.y;
		this.z = v.z;
	}

	public Vector3 toVector3()
	{
		return new Vector3(this.x, this.y, this.z);
	}
}

/// <summary>
/// Vector4 as BinaryFormatter can store it.
/// </summary>
[Serializable]
public class SVector4
{
	public float x;
	public float y;
	public float z;
	public float w;

	public SVector4(Vector4 v)
	{
		this.x = v.x;
		this.y = v.y;
		this.z = v.z;
		this.w = v.w;
	}

	public Vector4 toVector4()
	{
		return new Vector4(this.x, this.y, this.z, this.w);
	}
}

/// <summary>
/// Quaternion as BinaryFormatter can store it.
/// </summary>
[Serializable]
public class SQuaternion
{
	public float x;
	public float y;
	public float z;
	public float w;

	public SQuaternion(Quaternion q)
	{
		this.x = q.x;
		this.y = q.y;
		this.z = q.z;
		this.w = q.w;
	}

	public Quaternion toQuaternion()
	{
		return new Quaternion(this.x, this.y, this.z, this.w);
	}
}
