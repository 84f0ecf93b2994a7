using UnityEngine;

/// <summary>
/// The garage car's paint and vinyl.
/// </summary>
public class MaterialManager : BaseMaterialManager {
}
