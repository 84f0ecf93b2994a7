// Namespaces of the data side that the game's files import but take no type from; one marker type
// each keeps them declared.

namespace DataModel.Weights
{
	internal static class WeightsMarker
	{
	}
}

namespace ServerDataAttribute
{
	internal static class ServerDataAttributeMarker
	{
	}
}

namespace ServerClientCommon
{
	internal static class ServerClientCommonMarker
	{
	}
}

namespace TrafficEditor.CarTypes
{
	internal static class CarTypesMarker
	{
	}
}

namespace DataOwnerInternal
{
	internal static class DataOwnerInternalMarker
	{
	}
}
