// Stand-in for the Chronos (time control) and ShareSDK (cn.sharesdk.unity3d) plug-ins: the game imports their namespaces and calls nothing in them.

// A namespace of a referenced assembly exists for the compiler only if a type is declared in it,
// so each holds one internal (invisible) type.
namespace Chronos
{
    static class NamespaceAnchor
    {
    }
}

namespace cn.sharesdk.unity3d
{
    static class NamespaceAnchor
    {
    }
}
