// Stand-in for the Dalleria menu-utilities library: MenuUtils.
namespace Dalleria
{
    public static class MenuUtils
    {
        /// <summary>Whether the activity indicator (the busy spinner) is showing, for the host to print.</summary>
        public static bool ActivityIndicatorRunning { get; private set; }

        public static void StartActivityIndicator()
        {
            ActivityIndicatorRunning = true;
        }
    }
}
