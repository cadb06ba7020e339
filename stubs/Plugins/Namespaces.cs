// Stand-in for the plug-ins whose namespaces the game imports and calls nothing in: Chronos (time control), ShareSDK
// (cn.sharesdk.unity3d) and the others below.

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

namespace Analytics
{
    static class NamespaceAnchor
    {
    }
}

namespace ArmyAntTool
{
    static class NamespaceAnchor
    {
    }
}

namespace CallBack
{
    static class NamespaceAnchor
    {
    }
}

namespace DataKeeper
{
    static class NamespaceAnchor
    {
    }
}

namespace GM
{
    static class NamespaceAnchor
    {
    }
}

namespace Howin
{
    static class NamespaceAnchor
    {
    }
}

namespace ILRDemo
{
    static class NamespaceAnchor
    {
    }
}

namespace LT.RedPoint
{
    static class NamespaceAnchor
    {
    }
}

namespace LY
{
    static class NamespaceAnchor
    {
    }
}

namespace LY.UI
{
    static class NamespaceAnchor
    {
    }
}

namespace LormeVel.Effect
{
    static class NamespaceAnchor
    {
    }
}

namespace lormevel
{
    static class NamespaceAnchor
    {
    }
}

namespace MissionSystem
{
    static class NamespaceAnchor
    {
    }
}

namespace ObscuredFramework
{
    static class NamespaceAnchor
    {
    }
}

namespace OpenEggSystem
{
    static class NamespaceAnchor
    {
    }
}

namespace Pet
{
    static class NamespaceAnchor
    {
    }
}

namespace ServerModels
{
    static class NamespaceAnchor
    {
    }
}

namespace ShopSystem
{
    static class NamespaceAnchor
    {
    }
}

namespace SocialModels
{
    static class NamespaceAnchor
    {
    }
}

namespace UIAssistTools
{
    static class NamespaceAnchor
    {
    }
}

namespace UIExtensions
{
    static class NamespaceAnchor
    {
    }
}

namespace UILib
{
    static class NamespaceAnchor
    {
    }
}
