using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Ionic.Zip;
using Microsoft.Win32;
using eDocPluginSplitBarcode;
using Xunit;
using static SplitBarcode.Tests.TestSupport;

namespace SplitBarcode.Tests
{
    [Collection("plug-in")]
    public class SplitTests
    {
        [Fact]
        public void Main_SplitsEveryInputFileIntoOnePartPerBarcode()
        {
            string dir = NewFolder();
            string template = SaveTemplate(dir, "<format>csv</format>");
            string printer = NewPrinter(SaveProfile(Path.Combine(dir, "out", "%barcode%"), Path.Combine(dir, "data"), template));
            MakePdf(Path.Combine(dir, "a.pdf"), false, "A-1", null, "B 2", null, null);
            MakePdf(Path.Combine(dir, "b.pdf"), false, "C-3");
            string tempRoot = Path.Combine(Path.GetTempPath(), "GalviVel", "Split Barcode");
            int tempFolders = Directory.Exists(tempRoot) ? Directory.GetDirectories(tempRoot).Length : 0;

            Assert.Equal(0, RunMain("/PRINTER=" + printer, "/FOLDER=" + dir, "/FILES=a.pdf|b.pdf", "/OUTPUT=" + Path.Combine(dir, "Print.pdf")));

            Assert.Equal(2, PageCount(Path.Combine(dir, "out", "A-1", "A-1.pdf")));
            Assert.Equal(3, PageCount(Path.Combine(dir, "out", "B 2", "B 2.pdf")));
            Assert.Equal(1, PageCount(Path.Combine(dir, "out", "C-3", "C-3.pdf")));
            // Both inputs are copied as Print.pdf, so the data file of the second one replaces the first.
            string[] row = File.ReadAllLines(Path.Combine(dir, "data", "Print.csv")).Single().Split(';');
            Assert.Equal("C-3", row[0]);
            Assert.StartsWith(dir, row[1]);
            Assert.True(File.Exists(row[1]));
            Assert.Equal(tempFolders, Directory.GetDirectories(tempRoot).Length);
        }

        [Fact]
        public void ExistingTargets_KeepBothOverwriteOrAppend()
        {
            string dir = NewFolder();
            string input = Path.Combine(dir, "in.pdf");
            MakePdf(input, false, "A-1", null, "B-2");

            // 0 keeps both; single CSV data file with header: lines appended, header once, final names.
            string keep = SaveProfile(Path.Combine(dir, "keep"), Path.Combine(dir, "keep"), SaveTemplate(dir, "<format>csv</format><existing>0</existing><single>true</single><csv-ext>txt</csv-ext><csv-header>true</csv-header>"));
            Assert.Equal("", Split(keep, input, Path.Combine(dir, "Doc.pdf")));
            Assert.Equal("", Split(keep, input, Path.Combine(dir, "Doc.pdf")));
            Assert.True(File.Exists(Path.Combine(dir, "keep", "A-1(1).pdf")));
            Assert.True(File.Exists(Path.Combine(dir, "keep", "B-2(1).pdf")));
            string[] lines = File.ReadAllLines(Path.Combine(dir, "keep", "Doc.txt"));
            Assert.Equal(new[] { "Barcode;File;Pages", "A-1;" + Path.Combine(dir, "keep", "A-1.pdf") + ";2", "B-2;" + Path.Combine(dir, "keep", "B-2.pdf") + ";1",
                "A-1;" + Path.Combine(dir, "keep", "A-1(1).pdf") + ";2", "B-2;" + Path.Combine(dir, "keep", "B-2(1).pdf") + ";1" }, lines);

            // 1 overwrites; single XLSX data file with header: rows appended, header once, links kept.
            string overwrite = SaveProfile(Path.Combine(dir, "over"), Path.Combine(dir, "over"), SaveTemplate(dir, "<format>xlsx</format><existing>1</existing><single>true</single><xlsx-header>true</xlsx-header>"));
            Assert.Equal("", Split(overwrite, input, Path.Combine(dir, "Doc.pdf")));
            Assert.Equal("", Split(overwrite, input, Path.Combine(dir, "Doc.pdf")));
            Assert.Equal(new[] { "A-1.pdf", "B-2.pdf", "Doc.xlsx" }, Directory.GetFiles(Path.Combine(dir, "over")).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            using (XLWorkbook book = new XLWorkbook(Path.Combine(dir, "over", "Doc.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal(new[] { "Barcode", "A-1", "B-2", "A-1", "B-2" }, sheet.Column(1).CellsUsed().Select(c => c.GetString()).ToArray());
                Assert.Equal(4, sheet.Hyperlinks.Count());
                foreach (XLHyperlink link in sheet.Hyperlinks)
                    Assert.Equal(link.Cell.GetString().Replace(" ", "%20"), link.ExternalAddress.OriginalString);
                Assert.All(sheet.Column(2).CellsUsed().Skip(1), c => Assert.True(File.Exists(c.GetString())));
            }

            // 2 appends the new pages after the existing ones.
            string append = SaveProfile(Path.Combine(dir, "append"), Path.Combine(dir, "append"), SaveTemplate(dir, "<format>xml</format><existing>2</existing>"));
            Assert.Equal("", Split(append, input, Path.Combine(dir, "Doc.pdf")));
            Assert.Equal("", Split(append, input, Path.Combine(dir, "Doc.pdf")));
            Assert.Equal(4, PageCount(Path.Combine(dir, "append", "A-1.pdf")));
            Assert.Equal(2, PageCount(Path.Combine(dir, "append", "B-2.pdf")));
            Assert.Contains(Path.Combine(dir, "append", "B-2.pdf") + "</document>", File.ReadAllText(Path.Combine(dir, "append", "Doc.xml")));

            // A target folder that cannot be made (here a file stands in its way) is an error, not a success.
            Assert.Equal("Cannot create folder " + Path.Combine(input, "sub"), CopyFile(input, Path.Combine(input, "sub", "A-1.pdf")));
        }

        [Fact]
        public void Main_ZipsPartsAndDataFilesBesideTheOutput()
        {
            string dir = NewFolder();
            string template = SaveTemplate(dir, "<format>csv</format>");
            string printer = NewPrinter(SaveProfile(Path.Combine(dir, "out", "%barcode%"), Path.Combine(dir, "data"), template));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + "\\" + MyUtils.GetPrinterAltName(printer)))
                key.SetValue("zip-outfiles", 1);
            MakePdf(Path.Combine(dir, "in.pdf"), false, "A-1", "B-2");
            Directory.CreateDirectory(Path.Combine(dir, "result"));

            RunMain("/PRINTER=" + printer, "/FOLDER=" + dir, "/FILES=in.pdf", "/OUTPUT=" + Path.Combine(dir, "result", "Job.pdf"));

            using (ZipFile zip = ZipFile.Read(Path.Combine(dir, "result", "Job.zip")))
                Assert.Equal(new[] { "A-1.pdf", "B-2.pdf", "Job.csv" }, zip.EntryFileNames.OrderBy(n => n).ToArray());
        }

        [Fact]
        public void SplitPDF_ReportsAnInputThatIsNoPdf()
        {
            string dir = NewFolder();
            string input = Path.Combine(dir, "broken.pdf");
            File.WriteAllText(input, "this is no PDF");

            string message = Split(SaveProfile(Path.Combine(dir, "out"), Path.Combine(dir, "data")), input, Path.Combine(dir, "Doc.pdf"));

            Assert.StartsWith("Signature error: ", message);
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));
            Assert.False(Directory.Exists(Path.Combine(dir, "data")));
        }
    }
}
