/// <summary>
/// Причины закрытия программы
/// </summary>
public enum Reason
{
    /// <summary>
    /// Ok is 0, the default value.
    /// </summary>
    Ok = 0,       //обычное закрытие
    Update = 1,   //на закрытие окна первой полоской нажимает Update()
    Hacker = 2,   //на закрытие окна первой полоской нажимает CheatService 
    None = Ok     //the same value as Ok
};
