namespace eDocPluginSplitBarcode
{
    /// <summary>
    /// The values Main collects from the resources and the command line for PluginInstall.
    /// </summary>
    internal static class PluginArguments
    {
        public static string pluginName = "";
        public static string pluginDescription = "";
        public static string extensions = "";
        public static bool hasUI;
        public static bool silentPlugin;
        public static bool forceAddPlugin;
        public static int uiLevel;
    }
}
