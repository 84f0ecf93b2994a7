/*
 * Converts the public members of a class that carry a DataIndex attribute to and from a
 * SerializationInfo, for classes deriving from DataSerializer<T>. On write, each marked member of
 * T is read, Unity Vector2, Vector3, Vector4 and Quaternion values are swapped for their
 * S-prefixed wrappers and a SkillId for its int, and the result is added under the member's name.
 * On read, the deserialization constructor walks the stored entries, matches each to a marked
 * member by name, and reads it as the type from GetDeserializeTypes. It then hands the value to
 * DataSerialize.Deserialize, which undoes the wrapping, shifts TimeStamp members by the shared
 * corrector, and sets the member. corrector and correctorExceptions are static, so they must be
 * set before an object is read and apply to every object read afterward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using UnityEngine;

public static class DataSerialize
{
	/// <summary>
	/// Offset CorrectIt applies; float members get the whole value, int members only its whole
	/// part.
	/// </summary>
	public static float corrector = 0f;
	/// <summary>
	/// Member names that skip the TimeStamp correction in both Deserialize overloads; fields and
	/// properties are matched by exact name alike.
	/// </summary>
	public static List<string> correctorExceptions = new List<string>();

	/// <summary>
	/// Shifts by corrector in the direction the TimeStamp names: int and float values are shifted,
	/// lists are copied with each element shifted, and any other value comes back unchanged.
	/// </summary>
	public static object CorrectIt(object value, Type tp, TimeStamp ts)
	{
		if(ts.operationType == TimeStamp.OperationType.Plus)
		{
			if(tp == typeof(int))
			{
				// The bound test uses the full float sum, but the sum returned below truncates
				// corrector first: with corrector 2.7, a value of 10 gives 12.
				if((int)value + corrector > (float)Int32.MaxValue)
				{
					return Int32.MaxValue;
				}

				return (int)((int)value + (int)corrector);
			}
			else if(tp == typeof(float))
			{
				return (float)value + corrector;
			}
		}

		if(ts.operationType == TimeStamp.OperationType.Substract)
		{
			if(tp == typeof(int))
			{
				// Mirror of the Plus case: with corrector 2.7, a value of 10 gives 8, and a result
				// below Int32.MinValue is clamped.
				if((int)value - corrector < (float)Int32.MinValue)
				{
					return Int32.MinValue;
				}
				
				return ((int)value - (int)corrector);
			}
			else if (tp == typeof(float))
			{
				return (float)value - corrector;
			}
		}

		// A list falls through both operation branches because its type is neither int nor float,
		// and each element is corrected with the element type of tp (an array's or a List<T>'s).
		if(value is IList)
		{
			// Arrays are copied by Clone and lists through their collection constructor, so the
			// list passed in is not modified.
			IList result = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
			Type itemType = tp.IsArray ? tp.GetElementType() : (tp.IsGenericType ? tp.GetGenericArguments()[0] : null);

			for(int i = 0; i < result.Count; i++)
			{
				result[i] = CorrectIt(result[i], itemType, ts);
			}

			// The copy keeps the list type that came in, so it can be set on the member; a null
			// element type leaves the elements unchanged.
			return result;
		}

		return value;
	}

	/// <summary>
	/// Walks the base-class chain starting above t, so t itself and any implemented interfaces
	/// never count as a match.
	/// </summary>
	public static bool InheritsFrom(this Type t, Type baseType)
	{
	   for (var bt = t.BaseType; bt != null; bt = bt.BaseType)
	   {
	       if (bt.Equals(baseType))
	           return true;
	   }
	   return false;
	}


	public static object GetAttributeByType(FieldInfo field, Type type)
	{
		var attrs = field.GetCustomAttributes(false);
		return GetAttributeByType(attrs, type);
	}

	public static object GetAttributeByType(PropertyInfo property, Type type)
	{
		var attrs = property.GetCustomAttributes(false);

		return GetAttributeByType(attrs, type);
	}

    /// <summary>
    /// Returns the first attribute whose runtime type equals type exactly; a subclass of that
    /// attribute is not matched, and null or empty input yields null.
    /// </summary>
    public static object GetAttributeByType(object[] attrs, Type type)
	{
		if(attrs == null)
		{
			return null;
		}

		foreach(var a in attrs)
		{
			if(a.GetType() == type)
			{
				return a;
			}
		}

		return null;
	}

    /// <summary>
    /// Null and every value other than these Unity structs and SkillId pass through as they are.
    /// </summary>
    public static object Serialize(Type fieldType, object value)
    {
        if (value == null)
        {
            return null;
        }

        if(value is Vector3)
		{
			return new SVector3((Vector3)value);
		}

        if(value is Vector4)
		{
			return new SVector4((Vector4)value);
		}

		if(value is Vector2)
		{
			return new SVector2((Vector2)value);
		}

		if(value is Quaternion)
		{
			return new SQuaternion((Quaternion)value);
		}

		if(value is MESkillsInfo.SkillId)
		{
			return (int)value;
		}

        return value;
    }

	/// <summary>
	/// Reverses Serialize for one field and sets it on obj. A null value returns before SetValue,
	/// so the field keeps what the object already held; a null written by Serialize reads back as
	/// the member's default.
	/// </summary>
	public static void Deserialize(FieldInfo field, object obj, Type type, object value)
	{
        if (value == null)
        {
            return;
        }

        if (value is SVector3)
        {
            value = (value as SVector3).toVector3();
        }

        if (value is SVector2)
        {
            value = (value as SVector2).toVector2();
        }
			
        if (value is SVector4)
        {
            value = (value as SVector4).toVector4();
        }

        if (value is SQuaternion)
        {
            value = (value as SQuaternion).toQuaternion();
        }

		// Keyed on the field's declared type, since after Serialize the stored value is a plain
		// int.
		if(field.FieldType == typeof(MESkillsInfo.SkillId))
		{
			value = (MESkillsInfo.SkillId)((int)value);
		}

		var timeStamp = GetAttributeByType(field, typeof(TimeStamp)) as TimeStamp;

		// Correction runs after unwrapping, so CorrectIt sees the member's real type.
		if(timeStamp != null && !correctorExceptions.Contains(field.Name))
		{
			value = CorrectIt(value, field.FieldType, timeStamp);
		}

        field.SetValue(obj, value);

	}

	/// <summary>
	/// Same steps as the field overload, without the SkillId conversion, and set through the
	/// property's setter.
	/// </summary>
	public static void Deserialize(PropertyInfo property, object obj, Type type, object value)
	{
        if (value == null)
        {
            return;
        }

        if (value is SVector3)
        {
            value = (value as SVector3).toVector3();
        }

        if (value is SVector2)
        {
            value = (value as SVector2).toVector2();
        }

        if (value is SVector4)
        {
            value = (value as SVector4).toVector4();
        }

        if (value is SQuaternion)
        {
            value = (value as SQuaternion).toQuaternion();
        }

		var timeStamp = GetAttributeByType(property, typeof(TimeStamp)) as TimeStamp;
		
		if(timeStamp != null && !correctorExceptions.Contains(property.Name))
		{
			value = CorrectIt(value, property.PropertyType, timeStamp);
		}

        
        property.SetValue(obj, value, null);
	}

    /// <summary>
    /// Both outputs are the member's type, or the DataIndex attribute's type when one is given; the
    /// caller reads the stored entry as that type.
    /// </summary>
    public static void GetDeserializeTypes(FieldInfo field, out Type outType, out Type outFromType)
    {
        outType = field.FieldType;
        outFromType = field.FieldType;

        var dt = DataSerialize.GetAttributeByType(field, typeof(DataIndex)) as DataIndex;

        if(dt != null)
        {
            outType = dt.type == null ? field.FieldType : dt.type;
            outFromType = dt.type == null ? field.FieldType : dt.type;
        }
    }

    public static void GetDeserializeTypes(PropertyInfo property, out Type outType, out Type outFromType)
    {
        outType = property.PropertyType;
        outFromType = property.PropertyType;

        var dt = DataSerialize.GetAttributeByType(property, typeof(DataIndex)) as DataIndex;
        
        if(dt != null)
        {
            outType = dt.type == null ? property.PropertyType : dt.type;
            outFromType = dt.type == null ? property.PropertyType : dt.type;
        }
    }
}

[Serializable]
public class DataSerializer<T> : ISerializable
{
	public DataSerializer()
	{
		

	}

	/// <summary>
	/// Constructor the formatter calls when reading an ISerializable type; it fills the members
	/// straight from info.
	/// </summary>
	public DataSerializer(SerializationInfo info, StreamingContext context)
	{
		Deserialize(info, context);
	}

	/// <summary>
	/// Members come from typeof(T) but are set on this, so this must be an instance of T, as when a
	/// class derives from DataSerializer of itself. Entries with no matching public member or no
	/// DataIndex attribute are skipped.
	/// </summary>
	public void Deserialize(SerializationInfo info, StreamingContext context)
	{
		FieldInfo[] fields = typeof(T).GetFields();
		PropertyInfo[] properties = typeof(T).GetProperties();

		SerializationInfoEnumerator senum = info.GetEnumerator();

		while(senum.MoveNext())
		{
			SerializationEntry entry = senum.Current;

			foreach(FieldInfo field in fields)
			{
				if(field.Name == entry.Name)
				{
					var dataIndex = DataSerialize.GetAttributeByType(field, typeof(DataIndex)) as DataIndex;
					
					if(dataIndex != null)
					{
                        Type outType, outFromType;
                        string fieldName = field.Name;
						
                        DataSerialize.GetDeserializeTypes(field, out outType, out outFromType);
                        var value = info.GetValue(fieldName, outFromType);

                        DataSerialize.Deserialize(field, this, outType, value);
					}
					// A name can match only one field, so the search stops here; the property loop
					// still runs for this entry.
					break;
				}
			}

			foreach(PropertyInfo property in properties)
			{
				// Read-only properties are never restored.
				if(!property.CanWrite)
				{
					continue;
				}

				if(property.Name == entry.Name)
				{
					var dataIndex = DataSerialize.GetAttributeByType(property, typeof(DataIndex)) as DataIndex;
					
					if(dataIndex != null)
					{
                        Type outType, outFromType;
                        string propertyName = property.Name;
						
                        DataSerialize.GetDeserializeTypes(property, out outType, out outFromType);
                        var value = info.GetValue(propertyName, outFromType);                        

                        DataSerialize.Deserialize(property, this, outType, value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes every public field and readable property of T that has a DataIndex attribute under
	/// its own name, which is how the read side finds it again.
	/// </summary>
	public void Serialize(SerializationInfo info, StreamingContext context)
	{
		FieldInfo[] fields = typeof(T).GetFields();
		PropertyInfo[] properties = typeof(T).GetProperties();
		
		foreach(FieldInfo field in fields)
		{
			var dataIndex = DataSerialize.GetAttributeByType(field, typeof(DataIndex)) as DataIndex;
            
			if(dataIndex != null)
			{
				var fieldType = dataIndex.type == null ? field.FieldType : dataIndex.type;
                var value = field.GetValue(this);
                
                value = DataSerialize.Serialize(fieldType, value);

                info.AddValue(field.Name, value);
			}
		}

		foreach(PropertyInfo property in properties)
		{
			if(!property.CanRead)
			{
				continue;
			}
						
			var dataIndex = DataSerialize.GetAttributeByType(property, typeof(DataIndex)) as DataIndex;
			
			if(dataIndex != null)
			{
				var propertyType = dataIndex.type == null ? property.PropertyType : dataIndex.type;
                var value = property.GetValue(this, null);

                value = DataSerialize.Serialize(propertyType, value);
				
                info.AddValue(property.Name, value);
			}
        }
	}

	/// <summary>
	/// ISerializable method a formatter calls when writing; an override replaces the
	/// reflection-based write unless it calls Serialize.
	/// </summary>
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Serialize(info, context);
	}

    /// <summary>
    /// Does nothing in this class; it is virtual, so a derived class may override it.
    /// </summary>
    public virtual void OnInit()
    {

    }
}
