/*
 * Delegate shapes for reading a value of T from a BinaryReader and writing one to a BinaryWriter.
 */
using System.IO;

public delegate T LoadFunctor<T>(BinaryReader reader);
public delegate void SaveFunctor<T>(T t, BinaryWriter writer);
