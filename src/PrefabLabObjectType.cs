// Код добавлен для PrefabLab
public enum PrefabLabObjectType
{
    Root,
    SkinnedMesh,
    NotSpecified,
    /// <summary>
    /// Old must keep behaving exactly like Root.
    /// </summary>
    Old // Устаревшее название, всегда будет интерпретировано как Root
}
