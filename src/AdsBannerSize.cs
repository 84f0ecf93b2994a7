// ReSharper disable InconsistentNaming
public enum AdsBannerSize
{
	/// <summary>
	/// Each name gives the banner's width x height in pixels.
	/// </summary>
	Size320x50 = 0,
	Size468x60 = 1,
	Size728x90 = 2,
}
