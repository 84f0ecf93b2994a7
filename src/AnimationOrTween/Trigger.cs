// ReSharper disable InconsistentNaming
namespace AnimationOrTween
{
	/// <summary>
	/// Type of event that will trigger the tween
	/// </summary>
	/// Расширил видимость енума а также его значений в связи с разделением скрипта на составные части.
	public enum Trigger
	{
		/// <summary>
		/// The plain names cover both states, while the True and False variants react to only one;
		/// the numbers are explicit.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
