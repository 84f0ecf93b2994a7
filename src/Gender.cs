// ReSharper disable InconsistentNaming
/// <summary>
/// Возможные значения пола
/// </summary>
public enum Gender
{
    /// <summary>
    /// Неопределен
    /// </summary>
    UNKNOW = 0,
    /// <summary>
    /// Мужской
    /// </summary>
    MALE = 1,
    /// <summary>
    /// Женский
    /// </summary>
    FEMALE = 2
}
