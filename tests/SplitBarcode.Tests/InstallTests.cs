using Microsoft.Win32;
using Xunit;
using static SplitBarcode.Tests.TestSupport;

namespace SplitBarcode.Tests
{
    [Collection("plug-in")]
    public class InstallTests
    {
        [Fact]
        public void InstallWritesThePluginKeyAndRemoveDeletesIt()
        {
            const string key = "SOFTWARE\\May Computer\\eDocPrintPro\\Plugins\\Split Barcode";

            Assert.Equal(0, RunMain("/INSTALL", "/SILENTPLUGIN=1", "/FORCEADDPLUGIN=2", "/UILEVEL="));

            using (RegistryKey plugin = Registry.CurrentUser.OpenSubKey(key))
            {
                Assert.Equal("Split Barcode", plugin.GetValue("Name"));
                Assert.Equal("pdf", plugin.GetValue("Extensions"));
                Assert.EndsWith("eDocPluginSplitBarcode.exe", (string)plugin.GetValue("Path"));
                Assert.Equal(1, plugin.GetValue("HasUI"));
                Assert.Equal(1, plugin.GetValue("SilentPlugin"));
                Assert.Equal(1, plugin.GetValue("ForceAddPlugin"));
                Assert.Equal(5, plugin.GetValue("UILevel"));
            }

            Assert.Equal(0, RunMain("/REMOVE"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));
        }
    }
}
