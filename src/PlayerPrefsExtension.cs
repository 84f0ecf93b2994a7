/*
 * Binary serialization helpers and a Base64 string store built on them. BinaryExtension writes and
 * reads nullable values, results, lists, arrays and dictionaries behind a flag or a length prefix.
 * It takes per-element save and load delegates, so callers define each element's layout, and the
 * Read calls must mirror the Write calls in the same order. PlayerPrefsExtension runs such writers
 * into a memory stream and stores the bytes as Base64 through CheatToolkit; Load reverses this for
 * every Get overload. GetCrc computes a position-weighted byte sum over the serialized output.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public static class BinaryExtension
{
    /// <summary>
    /// Serializes through the given writer action and sums only the written bytes, using Position
    /// as the bound because GetBuffer can return an array longer than the data.
    /// </summary>
    public static Int32 GetCrc(this Action<BinaryWriter> functor)
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
        {
            functor(writer);

            writer.Flush();
            stream.Flush();

            Int64 size = stream.Position;
            return stream.GetBuffer().GetCrc(size);
        }
    }

    /// <summary>
    /// Adds each byte times its index, so the byte at index 0 never counts; for bytes 5, 3, 2 the
    /// result is 0*5 + 1*3 + 2*2 = 7.
    /// </summary>
    public static Int32 GetCrc(this Byte[] buffer, Int64 size)
    {
        int crd = 0;
        for (int i = 0; i < size; ++i)
        {
            crd += (i * buffer[i]) % Int32.MaxValue;
        }
        return crd;
    }

    /// <summary>
    /// Copies out only the bytes up to Position, since the stream's internal array may carry unused
    /// capacity past the written data.
    /// </summary>
    public static Byte[] Save(Action<BinaryWriter> action)
    {
        Byte[] buffer = null;
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
        {
            action(writer);

            writer.Flush();
            stream.Flush();

            Int64 size = stream.Position;
            buffer = new Byte[size];
            Array.Copy(stream.GetBuffer(), buffer, size);
        }

        return buffer;
    }

    /// <summary>
    /// Layout is a Boolean presence flag, followed by the object through the functor only when it
    /// is non-null; Read&lt;T&gt; consumes exactly this.
    /// </summary>
    public static void Write<T>(this BinaryWriter writer, T t, SaveFunctor<T> functor) where T : class
    {
        if (t != null)
        {
            writer.Write(true);
            functor(t, writer);
        }
        else
        {
            writer.Write(false);
        }
    }

    /// <summary>
    /// Layout is an error flag followed by either the error string or the functor's output for
    /// Value; ReadResult reads it back in the same order.
    /// </summary>
    public static void Write<T>(this BinaryWriter writer, Result<T> result, SaveFunctor<T> functor)
    {
        Boolean hasError = result.Error != null;
        
        writer.Write(hasError);
        if (hasError)
        {
            writer.Write(result.Error);
        }
        else
        {
            functor(result.Value, writer);
        }
    }

    public static void Write(this BinaryWriter writer, Int32? value)
    {
        Boolean hasValue = value != null;
        writer.Write(hasValue);
        if (hasValue)
        {
            writer.Write(value.Value);
        }
    }

    /// <summary>
    /// A length of -1 marks a null list so ReadArray or ReadList can return null; an empty list
    /// writes 0 and reads back as an empty collection.
    /// </summary>
    public static void Write<T>(this BinaryWriter writer, IList<T> items, SaveFunctor<T> functor)
    {
        Int32 length = items == null ? -1 : items.Count;
        writer.Write(length);
        if (items != null)
        {
            foreach (T t in items)
            {
                functor(t, writer);
            }
        }
    }

    /// <summary>
    /// Uses the same -1 null marker as lists, then writes keys and values interleaved in the
    /// dictionary's enumeration order.
    /// </summary>
    public static void Write<TKey, TValue>(this BinaryWriter writer, Dictionary<TKey, TValue> dictionary, SaveFunctor<TKey> keyFunctor, SaveFunctor<TValue> valueFunctor)
    {
        Int32 length = dictionary == null ? -1 : dictionary.Count;
        writer.Write(length);
        if (dictionary != null)
        {
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                keyFunctor(pair.Key, writer);
                valueFunctor(pair.Value, writer);
            }
        }
        writer.Flush();
    }

    public static T Read<T>(this BinaryReader reader, LoadFunctor<T> functor)
    {
        Boolean isExists = reader.ReadBoolean();
        // On a false flag nothing more is consumed and the type's default is returned, which is
        // null for classes.
        return isExists ? functor(reader) : default(T);
    }

    public static Result<T> ReadResult<T>(this BinaryReader reader, LoadFunctor<T> functor)
    {
        Result<T> result = new Result<T>();
        Boolean hasError = reader.ReadBoolean();
        if (hasError)
        {
            result.Error = reader.ReadString();
        }
        else
        {
            result.Value = functor(reader);
        }
        return result;
    }

    public static Int32? ReadInt32Nullable(this BinaryReader reader)
    {
        Boolean hasValue = reader.ReadBoolean();
        return hasValue ? reader.ReadInt32() : (Int32?)null;
    }

    /// <summary>
    /// A stored -1 returns null, and any other negative length makes the array allocation throw.
    /// </summary>
    public static T[] ReadArray<T>(this BinaryReader reader, LoadFunctor<T> functor)
    {
        Int32 length = reader.ReadInt32();
        if (length == -1)
        {
            return null;
        }

        T[] items = new T[length];
        for (int i = 0; i < length; i++)
        {
            items[i] = functor(reader);
        }

        return items;
    }

    public static List<T> ReadList<T>(this BinaryReader reader, LoadFunctor<T> functor)
    {
        Int32 length = reader.ReadInt32();
        if (length == -1)
        {
            return null;
        }

        List<T> items = new List<T>(length);
        for (int i = 0; i < length; i++)
        {
            items.Add(functor(reader));
        }

        return items;
    }

    public static Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>(this BinaryReader reader, 
        LoadFunctor<TKey> keyFunctor, LoadFunctor<TValue> valueFunctor)
    {
        Int32 length = reader.ReadInt32();
        if (length == -1)
        {
            return null;
        }

        Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(length);
        for (Int32 i = 0; i < length; ++i)
        {
            // Add throws if the serialized data contains the same key twice.
            dictionary.Add(keyFunctor(reader), valueFunctor(reader));
        }
        return dictionary;
    }
}

public static class PlayerPrefsExtension
{
    /// <summary>
    /// Builds a store key by plain concatenation, so "score" with identifier "1" gives "score1".
    /// </summary>
    public static String PrefsKey(this String name, String identifier)
    {
        return name + identifier;
    }

    public static void Set(this String key, Action<BinaryWriter> action)
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
        {
            action(writer);
            writer.Flush();

            Set(key, stream);
        }
    }

    public static void Set<T>(String key, IList<T> list, SaveFunctor<T> functor)
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
        {
            writer.Write(list, functor);
            writer.Flush();

            Set(key, stream);
        }
    }

    /// <summary>
    /// Writes the same -1-prefixed dictionary layout as BinaryWriter.Write, so GetDictionary can
    /// read it back.
    /// </summary>
    public static void Set<TKey, TValue>(String key, 
        Dictionary<TKey, TValue> dictionary, SaveFunctor<TKey> keyFunctor, SaveFunctor<TValue> valueFunctor)
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
        {
            Int32 length = dictionary == null ? -1 : dictionary.Count;
            writer.Write(length);
            if (dictionary != null)
            {
                foreach (KeyValuePair<TKey, TValue> pair in dictionary)
                {
                    keyFunctor(pair.Key, writer);
                    valueFunctor(pair.Value, writer);
                }
            }
            writer.Flush();

            Set(key, stream);
        }
    }

    public static void Set(String key, MemoryStream stream)
    {
        stream.Flush();
        Set(key, stream.GetBuffer());
    }

    /// <summary>
    /// Base64 lets the binary data fit a string-valued store, and Save is called after every single
    /// write.
    /// </summary>
    public static void Set(String key, Byte[] buffer)
    {       
        string buferString = Convert.ToBase64String(buffer, 0, buffer.Length);

        CheatToolkit.SetString(key, buferString);
        CheatToolkit.Save();
    }

    /// <summary>
    /// The reader uses BinaryReader's default UTF-8 encoding, which matches the UTF-8 writers used
    /// by the Set overloads.
    /// </summary>
    public static void Get(String key, Action<BinaryReader> functor)
    {
        Byte[] buffer = Load(key);
        using (MemoryStream stream = new MemoryStream(buffer))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            functor(reader);
        }
    }

    public static T Get<T>(this String key, Func<BinaryReader, T> func)
    {
        Byte[] buffer = Load(key);
        using (MemoryStream stream = new MemoryStream(buffer))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            return func(reader);
        }
    }

    public static T[] GetArray<T>(String key, LoadFunctor<T> functor)
    {
        Byte[] buffer = Load(key);
        using (MemoryStream stream = new MemoryStream(buffer))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            return reader.ReadArray(functor);
        }
    }

    public static List<T> GetList<T>(String key, LoadFunctor<T> functor)
    {
        Byte[] buffer = Load(key);
        using (MemoryStream stream = new MemoryStream(buffer))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            return reader.ReadList(functor);
        }
    }

    public static Dictionary<TKey, TValue> GetDictionary<TKey, TValue>(String key,
        LoadFunctor<TKey> keyFunctor, LoadFunctor<TValue> valueFunctor)
    {
        Byte[] buffer = Load(key);
        using (MemoryStream stream = new MemoryStream(buffer))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            return reader.ReadDictionary(keyFunctor, valueFunctor);
        }
    }

    public static Byte[] Load(String key)
    {        
        string buferString = CheatToolkit.GetString(key, string.Empty);

        Byte[] buffer = Convert.FromBase64String(buferString);

        return buffer;
    }
}
