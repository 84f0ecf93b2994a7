/*
 * Static helpers for an Android Unity build: reading big-endian integers from a stream, a fixed
 * store platform and store link, choosing a folder for saved pictures, and NGUI-based removal of
 * components and children plus recursive layer changes on GameObjects. The members share no state
 * and can be called in any order.
 */
using System.IO;
using System;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public static class ApplicationUtils
{
    /// <summary>
    /// Reads four bytes and reverses them before conversion, so stream bytes 00 00 01 02 yield 258
    /// on a little-endian device; if fewer than four bytes remain, ReadBytes returns a shorter
    /// array and ToInt32 throws.
    /// </summary>
    public static int ReadJavaInt(this BinaryReader reader)
    {
        Byte[] bytes = reader.ReadBytes(4);
        {
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }
    }

    public static BillingPlatform CurrentPlatform
    {
        get
        {
             return BillingPlatform.GooglePlay;
        }
    }

    public static string UpdateURL
    {
        get
        {
            return String.Format("market://details?id={0}", "com.cyrevex.roadsmash");                
        }
    }

    public static string PicturesPath
    {
        get
        {
            string path = string.Empty;
            using (AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment"))
            {
                path = environment.GetStatic<String>("DIRECTORY_PICTURES");
            }
            // When the value from Android does not name an existing directory, the app's
            // persistent data path is returned instead.
            if (!Directory.Exists(path))
            {
                path = Application.persistentDataPath;
            }
            return path;
        }
    }

    /// <summary>
    /// When the component is present, only that component is destroyed, not the GameObject.
    /// </summary>
    public static void RemoveComponent<T>( this GameObject go) where T : Component 
    {
        var comp = go.GetComponent<T>();
        if (comp != null) 
        {
            NGUITools.Destroy(comp);
        }
    }

    public static void ChangeLayersRecursively(this Transform trans, string name)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(name);
        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }

    /// <summary>
    /// Each pass detaches the last child before destroying it, so childCount drops at once and the
    /// loop ends even if the destroy itself only takes effect later.
    /// </summary>
    public static void RemoveChildren(this GameObject go)
    {
        var trans = go.transform;
        while (trans.childCount > 0)
        {
            var child = trans.GetChild(trans.childCount - 1);
            child.parent = null;
            NGUITools.Destroy(child.gameObject);
        }
    }
}
