// Namespaces the game's files import but take no type from; one marker type each keeps them declared.

namespace ME.Triggers
{
	internal static class TriggersMarker
	{
	}
}

namespace MEUtils
{
	internal static class MEUtilsMarker
	{
	}
}

namespace PlayerCarEnums
{
	internal static class PlayerCarEnumsMarker
	{
	}
}

namespace Assets.Scripts.Common.Sound
{
	internal static class SoundMarker
	{
	}
}
