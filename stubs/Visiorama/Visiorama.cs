// Stand-in for the Visiorama package: RemoteSettings imports its namespace and uses none of its members; a
// namespace only exists in a library through a type, so it holds this one empty class.
namespace Visiorama {
	internal static class Package {
	}
}
