/*
 * Adds and removes the registry key under HKEY_CURRENT_USER that registers this assembly as a
 * printer driver plug-in, using the PluginArguments fields. Those fields must be filled before
 * Install or Uninstall is called.
 */
using Microsoft.Win32;

namespace eDocPluginSplitBarcode
{
    /// <summary>
    /// Registers the plug-in for the printer driver under the current user's key
    /// Plugins\&lt;pluginName&gt;, beside the settings key MyUtils.regPath.
    /// </summary>
    internal class PluginInstall
    {
        private string KeyPath
        {
            // Replaces the last segment of regPath with Plugins\<pluginName>. For example,
            // Software\A\B becomes Software\A\Plugins\<pluginName>.
            get { return MyUtils.regPath.Substring(0, MyUtils.regPath.LastIndexOf('\\')) + "\\Plugins\\" + PluginArguments.pluginName; }
        }

        public void Install()
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                rk.SetValue("Name", PluginArguments.pluginName);
                rk.SetValue("Description", PluginArguments.pluginDescription);
                rk.SetValue("Path", typeof(PluginInstall).Assembly.Location);
                rk.SetValue("Extensions", PluginArguments.extensions);
                // Flags are written as int 1 or 0, so they are stored as DWORD values.
                rk.SetValue("HasUI", PluginArguments.hasUI ? 1 : 0);
                rk.SetValue("SilentPlugin", PluginArguments.silentPlugin ? 1 : 0);
                rk.SetValue("ForceAddPlugin", PluginArguments.forceAddPlugin ? 1 : 0);
                rk.SetValue("UILevel", PluginArguments.uiLevel);
            }
        }

        public void Uninstall()
        {
            // With false, removing a key that does not exist passes without an exception.
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
        }
    }
}
