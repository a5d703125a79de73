using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using eDocPluginSplitBarcode;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SBCComponent;
using SplitBarcodePrinterProfile;
using Xunit;
using ZXing;

namespace SplitBarcode.Tests
{
    /// <summary>
    /// The plug-in keeps its state in statics, so all tests run one at a time in this collection.
    /// </summary>
    [CollectionDefinition("plug-in")]
    public class PluginCollection : ICollectionFixture<PluginCollection.Cleanup>
    {
        /// <summary>
        /// Profiles live in the one shared profiles folder: the tests' own go again at the end.
        /// </summary>
        public class Cleanup : IDisposable
        {
            public void Dispose()
            {
                foreach (string file in Directory.GetFiles(TestSupport.ProfilesFolder, "test-*.*", SearchOption.AllDirectories))
                    File.Delete(file);
                Directory.Delete(Path.Combine(Path.GetTempPath(), "sb tests"), true);
            }
        }
    }

    /// <summary>
    /// Runs the plug-in's own entry points and builds inputs: PDFs whose pages carry barcode images.
    /// </summary>
    internal static class TestSupport
    {
        public static readonly string ProfilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SplitBarcode");
        private static readonly Type program = typeof(FConfig).Assembly.GetType("eDocPluginSplitBarcode.Program");

        public static ConfigParams ConfigParams
        {
            get { return (ConfigParams)program.GetField("configParams").GetValue(null); }
        }

        /// <summary>
        /// A new empty folder whose path holds a space, as the temp paths of the plug-in do.
        /// </summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sb tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static int RunMain(params string[] args)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            return (int)program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        /// <summary>
        /// SplitPDF with the given profile, as Main calls it for one input file.
        /// </summary>
        public static string Split(string profile, string pdf, string output)
        {
            ConfigParams.currentProfile = profile;
            return (string)program.GetMethod("SplitPDF", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { pdf, output, ConfigParams });
        }

        /// <summary>
        /// CopyFile in overwrite mode, as CopyOutFiles calls it for one part.
        /// </summary>
        public static string CopyFile(string inFile, string outFile)
        {
            return (string)program.GetMethod("CopyFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { inFile, outFile, 1, ".csv", false, false, new List<CorrectedOutNames>() });
        }

        public static string SaveProfile(string outFolder, string dataFolder, string template = "", Dictionary<string, string> applicationData = null)
        {
            SBCProcessor.ProfilesFolder = ProfilesFolder;
            SBCProcessor processor = new SBCProcessor { OutFolder = outFolder, DataFolder = dataFolder, Template = template };
            foreach (var item in applicationData ?? new Dictionary<string, string>())
                processor.ApplicationData[item.Key] = item.Value;
            string name = Unique("test-");
            processor.SaveProfile(name);
            return name;
        }

        public static string SaveTemplate(string dir, string elements)
        {
            string path = Path.Combine(dir, Unique("template-") + ".xml");
            File.WriteAllText(path, "<template>" + elements + "</template>");
            return path;
        }

        public static string NewPrinter(string profile)
        {
            string printer = Unique("Test Printer ");
            new PrinterProfile().SetPrinterProfile(printer, profile);
            return printer;
        }

        public static void SetPrinter(string printer)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            MyUtils.argPrinter = printer;
            MyUtils.argPrinterAlt = MyUtils.GetPrinterAltName(printer);
        }

        /// <summary>
        /// One page per entry; a page with a barcode text carries it as an image, PNG and JPEG by turns.
        /// With uncompressed content the pages also carry line drawings in plain content streams.
        /// </summary>
        public static void MakePdf(string path, bool uncompressedContent, params string[] pageBarcodes)
        {
            BarcodeWriter writer = new BarcodeWriter { Format = BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 300, Height = 100 } };
            PdfDocument document = new PdfDocument();
            document.Options.CompressContentStreams = !uncompressedContent;
            int images = 0;
            foreach (string barcode in pageBarcodes)
            {
                PdfPage page = document.AddPage();
                using (XGraphics graphics = XGraphics.FromPdfPage(page))
                {
                    for (int i = 0; uncompressedContent && i < 100; i++)
                        graphics.DrawLine(XPens.Gray, 10, 200 + i * 5, 500, 200 + i * 5);
                    if (barcode == null)
                        continue;
                    MemoryStream image = new MemoryStream();
                    writer.Write(barcode).Save(image, images++ % 2 == 0 ? ImageFormat.Png : ImageFormat.Jpeg);
                    image.Position = 0;
                    graphics.DrawImage(XImage.FromStream(image), 50, 50, 300, 100);
                }
            }
            document.Save(path);
        }

        public static int PageCount(string pdf)
        {
            return PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static ToolStripComboBox ProfileList(FConfig form)
        {
            return (ToolStripComboBox)Find<ToolStrip>(form, "toolStripMain").Items["toolStripComboProfiles"];
        }

        /// <summary>
        /// No owner window: ForeWnd's user32 call does not exist here.
        /// </summary>
        public class NoOwner : IWin32Window
        {
            public IntPtr Handle
            {
                get { return IntPtr.Zero; }
            }
        }
    }
}
