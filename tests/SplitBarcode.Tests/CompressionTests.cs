using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDocPluginSplitBarcode;
using PDFCompress;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SBCComponent;
using Xunit;
using static SplitBarcode.Tests.TestSupport;

namespace SplitBarcode.Tests
{
    [Collection("plug-in")]
    public class CompressionTests
    {
        private static string CompressingProfile(string dir, string compressProfile)
        {
            return SaveProfile(Path.Combine(dir, "out"), Path.Combine(dir, "out"), SaveTemplate(dir, "<format>csv</format>"),
                new Dictionary<string, string> { { "is-compress", "true" }, { "profile-compress", compressProfile } });
        }

        [Fact]
        public void RefusedLicence_ReportsTheCompressorErrorAndCopiesNothing()
        {
            string dir = NewFolder();
            MakePdf(Path.Combine(dir, "in.pdf"), true, "A-1");

            string message = Split(CompressingProfile(dir, "<default>"), Path.Combine(dir, "in.pdf"), Path.Combine(dir, "Doc.pdf"));

            Assert.Contains("PDF compression is not licensed", message);
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));
        }

        [Fact]
        public void Unlocked_CompressesEveryPartWithTheChosenProfile()
        {
            string dir = NewFolder();
            string compressProfile = Unique("test-");
            Directory.CreateDirectory(Path.Combine(ProfilesFolder, "PDFCompressor"));
            File.WriteAllText(Path.Combine(ProfilesFolder, "PDFCompressor", compressProfile + ".ppc"),
                "<pdf-compressor><compress-content-streams>true</compress-content-streams><flate-mode>BestSpeed</flate-mode></pdf-compressor>");
            MakePdf(Path.Combine(dir, "in.pdf"), true, "A-1", null, "B-2");

            PDFCompressor.Unlock(true);
            try
            {
                Assert.Equal("", Split(CompressingProfile(dir, compressProfile), Path.Combine(dir, "in.pdf"), Path.Combine(dir, "Doc.pdf")));
            }
            finally
            {
                PDFCompressor.Unlock(false);
            }

            foreach (var part in new Dictionary<string, int> { { "A-1", 2 }, { "B-2", 1 } })
            {
                PdfDocument document = PdfReader.Open(Path.Combine(dir, "out", part.Key + ".pdf"), PdfDocumentOpenMode.Import);
                Assert.Equal(part.Value, document.PageCount);
                foreach (PdfPage page in document.Pages)
                    Assert.Equal("/FlateDecode", page.Elements.GetDictionary("/Contents").Elements.GetName("/Filter"));
            }
        }

        [Fact]
        public void CompressorProfileDialog_SavesAProfileThatFConfigLists()
        {
            string name = Unique("test-");
            using (PDFCompressorConfig dialog = new PDFCompressorConfig("<default>", Path.Combine(ProfilesFolder, "PDFCompressor")))
            {
                dialog.Show();
                Find<TextBox>(dialog, "textName").Text = name;
                Find<Button>(dialog, "buttonOK").PerformClick();
                Assert.Equal(name, dialog.Profile);
            }

            SetPrinter(Unique("Test Printer "));
            using (FConfig form = new FConfig(new NoOwner(), new ConfigParams(), true, ""))
            {
                ComboBox list = Find<ComboBox>(form, "cmbPDFCompressProfiles");
                Assert.Equal("<default>", list.Items[0]);
                Assert.Contains(name, list.Items.Cast<string>());
            }
        }

        [Fact]
        public void Profile_ReadsTheCompressionSettingsOfASavedProfile()
        {
            string dir = NewFolder();
            SBCProcessor processor = new SBCProcessor();

            Profile saved = new Profile(ref processor, SaveProfile(dir, dir, "", new Dictionary<string, string> { { "is-compress", "TRUE" }, { "profile-compress", "Fast" } }));
            Assert.True(saved.IsCompress);
            Assert.Equal("Fast", saved.CompressProfile);

            Profile plain = new Profile(ref processor, SaveProfile(dir, dir, "", new Dictionary<string, string> { { "is-compress", "yes" } }));
            Assert.False(plain.IsCompress);
            Assert.Equal("SmallestPDF - JPEG2000 & JBIG", plain.CompressProfile);
        }
    }
}
