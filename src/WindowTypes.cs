/// <summary>
/// Все возможные типы окон (добавляем по мере надобости)
/// </summary>
public enum WindowTypes
{
    /// <summary>
    /// Nothing is 0, the default of an unset Awards.windowType.
    /// </summary>
    Nothing = 0,                

	// конкурс
	congratsWeekTournament = 1,

    /// <summary>
    /// без определения типа окна и награды
    /// </summary>
    ManualAward = 2          
}
