/// <summary>
/// Виды наград, выдаваемые окнами (добавляем по мере надобости)
/// </summary>
public enum AwardTypes
{
    /// <summary>
    /// Nothing is 0, the default of an unset Awards.awardType.
    /// </summary>
    Nothing = 0,	//ничего не выдаём
    Cash = 1,	    //выдать игровые деньги
    Gold = 2,	    //выдать золото
    Car = 3	        //выдать машину
}
