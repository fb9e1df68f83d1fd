// Stand-in for the DOTween tweening plug-in: only its namespace DG.Tweening, which the game imports but does not use.
namespace DG.Tweening
{
    // C# needs a type in a namespace for the namespace to exist.
    internal static class NamespacePlaceholder
    {
    }
}
