/*
 * Declares an empty class with no members.
 */
using System.Security.Cryptography;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CustomDataTypes;
using Debug = UnityEngine.Debug;

public class NitroIM
{
}
