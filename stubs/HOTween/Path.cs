// Stands in for HOTween 1.x's path namespace: the game imports it but uses none of its types.
namespace Holoville.HOTween.Path {
	internal static class PathNamespace {
	}
}
