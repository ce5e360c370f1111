// Stand-in for namespaces that scripts import but take nothing from (Unity's own, and I2 Localization, DOTween, Stan's Assets).
namespace UnityEngine.Audio
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngineInternal
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Advertisements
{
	internal static class NamespaceMarker
	{
	}
}

namespace I2.Loc
{
	internal static class NamespaceMarker
	{
	}
}

namespace DG.Tweening
{
	internal static class NamespaceMarker
	{
	}
}

namespace SA.Common.Pattern
{
	internal static class NamespaceMarker
	{
	}
}
