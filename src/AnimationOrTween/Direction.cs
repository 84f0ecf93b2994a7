// ReSharper disable InconsistentNaming
namespace AnimationOrTween
{
	/// <summary>
	/// Possible directions on the tweener animation
	/// </summary>
	/// Расширил видимость енума а также его значений в связи с разделением скрипта на составные части.
	public enum Direction
	{
		/// <summary>
		/// Each value's sign matches the play direction: -1 for reverse, +1 for forward, and 0 for
		/// toggle.
		/// </summary>
		Reverse = -1,//Возвращение анимации в исходное положение
		Toggle = 0,//При каждом вызове анимации тогглит изменение анимации вперед и назад
		Forward = 1,//Проигрывание анимации вперед
	}
}
