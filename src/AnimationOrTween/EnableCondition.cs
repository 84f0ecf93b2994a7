// ReSharper disable InconsistentNaming
namespace AnimationOrTween
{
	/// <summary>
	/// Possible behaviors of the UIPlayAnimation component
	/// </summary>
	/// Расширил видимость енума а также его значений в связи с разделением скрипта на составные части.
	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the default value.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
