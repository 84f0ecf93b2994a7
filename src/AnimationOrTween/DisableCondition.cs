// ReSharper disable InconsistentNaming
namespace AnimationOrTween
{
	/// <summary>
	/// Possible behaviors of the UIPlayAnimation component
	/// </summary>
	/// Расширил видимость енума а также его значений в связи с разделением скрипта на составные части.
	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same numbers as Direction: -1 after reverse and 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
