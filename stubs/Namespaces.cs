// Stand-in for the DOTween (DG.Tweening) and AssetPack namespaces: the scripts only import them, so each holds
// one empty internal class for the using directives to find.
namespace DG.Tweening { internal static class Placeholder { } }
namespace AssetPack { internal static class Placeholder { } }
