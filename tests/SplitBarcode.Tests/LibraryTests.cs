using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using eDocPluginSplitBarcode;
using SBCComponent;
using SplitBarcodePrinterProfile;
using Xunit;
using static SplitBarcode.Tests.TestSupport;

namespace SplitBarcode.Tests
{
    [Collection("plug-in")]
    public class LibraryTests
    {
        [Fact]
        public void PrinterProfile_KeepsValuesPerPrinterAndCountsTheProfiles()
        {
            PrinterProfile library = new PrinterProfile();
            string printer = Unique("Test Printer ");
            string dir = NewFolder();
            library.SetProfilesFolder(printer, dir);
            library.SetPrinterProfile(printer, "Invoices");

            Assert.Equal(dir, library.GetProfilesFolder(printer));
            Assert.Equal("Invoices", library.GetPrinterProfile(printer));
            Assert.Equal("", library.GetProfilesFolder(Unique("Unknown ")));
            Assert.Equal("", library.GetPrinterProfile(Unique("Unknown ")));

            SBCProcessor.ProfilesFolder = dir;
            try
            {
                new SBCProcessor().SaveProfile("Invoices");
                new SBCProcessor().SaveProfile("Delivery notes");
                Assert.Equal(2, library.GetProfileCount(printer, dir));
                Assert.Equal("Delivery notes", library.GetProfileName(printer, dir, 0));
                Assert.Equal("Invoices", library.GetProfileName(printer, dir, 1));
                Assert.Equal("", library.GetProfileName(printer, dir, 2));
                Assert.Equal(0, library.GetProfileCount(printer, ""));
                Assert.Equal(0, library.GetProfileCount(printer, Path.Combine(dir, "missing")));
            }
            finally
            {
                SBCProcessor.ProfilesFolder = ProfilesFolder;
            }
        }

        [Fact]
        public void ElementRW_ReadsBackWhatItWroteAndDefaultsWhatDoesNotParse()
        {
            StringBuilder xml = new StringBuilder();
            // A locale whose date separator is no slash.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            using (XmlWriter writer = ElementRW.CreateWriter(xml, true))
            using (ElementRW rw = new ElementRW(writer, "settings"))
            {
                rw.WriteString("name", "Split");
                rw.WriteBool("on", true);
                rw.WriteInt32("count", -12);
                rw.WriteFloat("ratio", 1.5f);
                rw.WriteDate("date", new DateTime(2024, 2, 29));
                rw.WritePoint("point", new Point(3, -4));
                rw.WriteRectangle("rect", new RectangleF(1.5f, 2, 30, 40.25f));
                rw.WriteString("bad", "x,y");
            }
            Thread.CurrentThread.CurrentCulture = culture;
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml.ToString());
            ElementRW read = new ElementRW(document.DocumentElement);

            Assert.Equal("Split", read.GetString("name"));
            Assert.True(read.GetBool("on"));
            Assert.Equal(-12, read.GetInt32("count"));
            Assert.Equal(1.5f, read.GetFloat("ratio"));
            Assert.Equal(new DateTime(2024, 2, 29), read.GetDate("date", DateTime.MinValue));
            Assert.Equal(new Point(3, -4), read.GetPoint("point", Point.Empty));
            Assert.Equal(new RectangleF(1.5f, 2, 30, 40.25f), read.GetRectangle("rect", RectangleF.Empty));

            Assert.True(read.GetBool("bad", true));
            Assert.Equal(7, read.GetInt32("bad", 7));
            Assert.Equal(2.5f, read.GetFloat("bad", 2.5f));
            Assert.Equal(DateTime.MaxValue, read.GetDate("bad", DateTime.MaxValue));
            Assert.Equal(new Point(9, 9), read.GetPoint("bad", new Point(9, 9)));
            Assert.Equal(new RectangleF(1, 1, 1, 1), read.GetRectangle("bad", new RectangleF(1, 1, 1, 1)));
            Assert.Equal("fallback", read.GetString("missing", "fallback"));
        }

        [Fact]
        public void GetPrinterAltName_ReplacesCharactersNotAllowedInFileNames()
        {
            Assert.Equal("HP_Office_Jet", MyUtils.GetPrinterAltName("HP/Office\0Jet"));
            Assert.Equal("Printer 1", MyUtils.GetPrinterAltName("Printer 1"));
        }
    }
}
