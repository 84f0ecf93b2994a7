/// <summary>
/// Hook для награды в пошаговом туторе
/// </summary>
public struct Awards
{
    /// <summary>
    /// Окошко, на котором будет кнопка получения награды
    /// </summary>
    public WindowTypes windowType;

    /// <summary>
    /// Тип награды (золото, деньги, машина)
    /// </summary>
    public AwardTypes awardType;

    /// <summary>
    /// Количество денег/золота
    /// </summary>
    public int value;
}
