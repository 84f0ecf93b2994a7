// Stand-ins for outside namespaces that the game's scripts import and take nothing from: one
// marker type each, so that the using directives resolve.
namespace TeamUtility.IO
{
	internal static class TeamUtilityIOMarker
	{
	}
}

namespace CnControls
{
	internal static class CnControlsMarker
	{
	}
}

namespace SmoothMoves
{
	internal static class SmoothMovesMarker
	{
	}
}

namespace AssetBundles
{
	internal static class AssetBundlesMarker
	{
	}
}

namespace Cool
{
	internal static class CoolMarker
	{
	}
}

namespace JalleLia.NewOtkr
{
	internal static class NewOtkrMarker
	{
	}
}

namespace MInterace
{
	internal static class MInteraceMarker
	{
	}
}

namespace Logic
{
	internal static class LogicMarker
	{
	}
}

namespace Common.GoogleAnalytics
{
	internal static class GoogleAnalyticsMarker
	{
	}
}
