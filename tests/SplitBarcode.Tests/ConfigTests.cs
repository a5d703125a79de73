using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using eDocPluginSplitBarcode;
using SplitBarcodePrinterProfile;
using Xunit;
using static SplitBarcode.Tests.TestSupport;

namespace SplitBarcode.Tests
{
    [Collection("plug-in")]
    public class ConfigTests
    {
        private static FConfig ShowConfig(string printer, string chain)
        {
            SetPrinter(printer);
            ConfigParams configParams = new ConfigParams();
            configParams.LoadReg();
            FConfig form = new FConfig(new NoOwner(), configParams, true, chain);
            form.Show();
            return form;
        }

        [Fact]
        public void OK_StoresTheSettingsOfThePrinter()
        {
            string dir = NewFolder();
            string profile = SaveProfile(Path.Combine(dir, "out"), Path.Combine(dir, "data"));
            string printer = NewPrinter("default");

            using (FConfig form = ShowConfig(printer, ""))
            {
                Assert.False(Find<CheckBox>(form, "chkCompress").Enabled);
                Assert.False(Find<Panel>(form, "pnlPDFCompress").Enabled);
                Find<CheckBox>(form, "cbSelectProfile").Checked = true;
                Find<CheckBox>(form, "chkZipOutFiles").Checked = true;
                ProfileList(form).SelectedItem = profile;
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.Equal(profile, new PrinterProfile().GetPrinterProfile(printer));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MyUtils.regPath + "\\" + MyUtils.GetPrinterAltName(printer)))
            {
                Assert.Equal(1, key.GetValue("allow-select-profile"));
                Assert.Equal(1, key.GetValue("zip-outfiles"));
            }
        }

        [Fact]
        public void Chain_SplitUsesTheProfileChosenForTheChain()
        {
            string dir = NewFolder();
            string chainProfile = SaveProfile(Path.Combine(dir, "chain"), Path.Combine(dir, "chain"), SaveTemplate(dir, "<format>csv</format>"));
            string printer = NewPrinter("default");
            string chain = Unique("Chain ");

            using (FConfig form = ShowConfig(printer, chain))
            {
                ProfileList(form).SelectedItem = chainProfile;
                Find<Button>(form, "buttonOK").PerformClick();
            }
            new PrinterProfile().SetPrinterProfile(printer, SaveProfile(Path.Combine(dir, "printer"), Path.Combine(dir, "printer")));
            MakePdf(Path.Combine(dir, "in.pdf"), false, "A-1");

            RunMain("/PRINTER=" + printer, "/CHAIN=" + chain, "/FOLDER=" + dir, "/FILES=in.pdf", "/OUTPUT=" + Path.Combine(dir, "Doc.pdf"));

            Assert.True(File.Exists(Path.Combine(dir, "chain", "A-1.pdf")));
            Assert.False(Directory.Exists(Path.Combine(dir, "printer")));
        }

        [Fact]
        public void SelectBeforeSplit_CancelEndsTheRunAndOKSplitsWithTheChosenProfile()
        {
            string dir = NewFolder();
            string chosen = SaveProfile(Path.Combine(dir, "chosen"), Path.Combine(dir, "chosen"), SaveTemplate(dir, "<format>csv</format>"));
            string printer = NewPrinter(SaveProfile(Path.Combine(dir, "printer"), Path.Combine(dir, "printer")));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + "\\" + MyUtils.GetPrinterAltName(printer)))
                key.SetValue("allow-select-profile", 1);
            MakePdf(Path.Combine(dir, "in.pdf"), false, "A-1");
            string[] args = { "/PRINTER=" + printer, "/FOLDER=" + dir, "/FILES=in.pdf", "/OUTPUT=" + Path.Combine(dir, "Doc.pdf") };

            foreach (string button in new[] { "buttonCancel", "buttonOK" })
            {
                bool selectProfileShown = true;
                Timer timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    FConfig form = Application.OpenForms.OfType<FConfig>().FirstOrDefault();
                    if (form == null)
                        return;
                    timer.Stop();
                    selectProfileShown = Find<CheckBox>(form, "cbSelectProfile").Visible;
                    ProfileList(form).SelectedItem = chosen;
                    Find<Button>(form, button).PerformClick();
                };
                timer.Start();
                RunMain(args);
                timer.Dispose();
                Assert.False(selectProfileShown);
                Assert.Equal(button == "buttonOK", File.Exists(Path.Combine(dir, "chosen", "A-1.pdf")));
            }
            Assert.False(Directory.Exists(Path.Combine(dir, "printer")));
        }

        [Fact]
        public void WindowPosition_NegativeSavedPositionComesBackAsZero()
        {
            SetPrinter(Unique("Test Printer "));
            int left = 1, top = 1;
            MyUtils.SaveRegCoords("Settings", -40, 25);
            MyUtils.GetRegCoords("Settings", ref left, ref top);
            Assert.Equal(0, left);
            Assert.Equal(25, top);
        }
    }
}
