// Stand-in for the Unity engine: the UnityEngine.UI namespace, which the scripts import and do not use.
namespace UnityEngine.UI
{
    // A namespace exists for the compiler only through a type declared in it.
    internal static class Placeholder { }
}
