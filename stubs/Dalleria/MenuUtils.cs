// Stand-in for the Dalleria menu-utilities library: MenuUtils.
namespace Dalleria
{
    public static class MenuUtils
    {
        /// <summary>Shows the busy spinner; here nothing is drawn.</summary>
        public static void StartActivityIndicator() { }
    }
}
