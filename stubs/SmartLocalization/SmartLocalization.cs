// Stand-in for the Smart Localization plug-in: only its namespace SmartLocalization, which the game imports but does not use.
namespace SmartLocalization
{
    // C# needs a type in a namespace for the namespace to exist.
    internal static class NamespacePlaceholder
    {
    }
}
