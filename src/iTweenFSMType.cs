// ReSharper disable InconsistentNaming
public enum iTweenFSMType
{
	/// <summary>
	/// all is 0, the default; the values are set explicitly.
	/// </summary>
	all = 0,
	move = 1,
	rotate = 2,
	scale = 3,
	shake = 4,
	position = 5,
	value = 6,
	look = 7
}
