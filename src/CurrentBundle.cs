/// <summary>
/// Holds the bundle id and version, with the version's digits also joined into integers: 3721, then
/// 372 and 1.
/// </summary>
public static class CurrentBundle
{
  public static readonly string id = "com.obredor.ual.roadsmash";
  public static readonly string version = "3.7.2.1";
  public static readonly int versionInt = 3721;
  public static readonly int versionStrong = 372;
  public static readonly int versionSub = 1;
}
