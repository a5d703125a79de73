// Stand-in for the SBCComponent barcode splitting engine, which is not available here.
// Profiles are XML files (<ProfilesFolder>\<name>.psb); PDFs are split with PDFsharp at each page
// whose images carry a barcode that ZXing.Net reads, and a data file (CSV, XLSX or XML) lists the parts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ZXing;

namespace SBCComponent
{
    public class ProcessingResults
    {
        public bool Success { get; set; }
        public string Error { get; set; } = "";
        public string Template { get; set; } = "";
    }

    public class SBCProcessor
    {
        public delegate void UpdateDataDelegate(string filePath, ref string title, ref string author, ref string subject, ref string keywords, ref string application, ref string producer, ref string outFolder, ref string dataFolder);

        public event UpdateDataDelegate UpdateData;
        public event Action BeforeProfileSave;

        public static string ProfilesFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SplitBarcode");

        private static bool unlocked;

        public static void Unlock(bool unlock)
        {
            unlocked = unlock;
        }

        public string OutFolder { get; set; }
        public string DataFolder { get; set; }
        public string Template { get; set; }
        public Dictionary<string, string> ApplicationData { get; } = new Dictionary<string, string>();

        public SBCProcessor()
        {
            SetDefaults();
        }

        private void SetDefaults()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            OutFolder = Path.Combine(documents, "SplitBarcode", "%barcode%");
            DataFolder = Path.Combine(documents, "SplitBarcode", "data");
            Template = "";
            ApplicationData.Clear();
        }

        private static string ProfilePath(string name)
        {
            return Path.Combine(ProfilesFolder, (string.IsNullOrEmpty(name) ? "default" : name) + ".psb");
        }

        public void CreateDefaultProfile()
        {
            SetDefaults();
            SaveProfile("default");
        }

        /// <summary>
        /// An empty name means "default"; a profile without a file gets the default settings.
        /// </summary>
        public void LoadProfile(string name)
        {
            string path = ProfilePath(name);
            if (File.Exists(path))
                Load(path);
            else
                SetDefaults();
        }

        public void Load(string path)
        {
            SetDefaults();
            XElement root = XDocument.Load(path).Root;
            OutFolder = (string)root.Element("out-folder") ?? OutFolder;
            DataFolder = (string)root.Element("data-folder") ?? DataFolder;
            Template = (string)root.Element("template") ?? "";
            foreach (XElement item in root.Elements("application-data").Elements("item"))
                ApplicationData[(string)item.Attribute("key")] = (string)item.Attribute("value");
        }

        public void SaveProfile(string name)
        {
            BeforeProfileSave?.Invoke();
            Directory.CreateDirectory(ProfilesFolder);
            new XElement("profile",
                new XElement("out-folder", OutFolder),
                new XElement("data-folder", DataFolder),
                new XElement("template", Template),
                new XElement("application-data", ApplicationData.Select(p => new XElement("item", new XAttribute("key", p.Key), new XAttribute("value", p.Value))))
            ).Save(ProfilePath(name));
        }

        public string[] GetProfiles()
        {
            if (!Directory.Exists(ProfilesFolder))
                return new string[0];
            return Directory.GetFiles(ProfilesFolder, "*.psb").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public ProcessingResults ProcessFile(string pdfPath)
        {
            ProcessingResults result = new ProcessingResults();
            try
            {
                PdfDocument input = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Import);
                string inputName = Path.GetFileNameWithoutExtension(pdfPath);

                // A part starts at every page with a barcode; pages before the first one form a
                // part named after the input file.
                var parts = new List<KeyValuePair<string, List<PdfPage>>>();
                foreach (PdfPage page in input.Pages)
                {
                    string barcode = ReadBarcode(page);
                    if (barcode != null || parts.Count == 0)
                        parts.Add(new KeyValuePair<string, List<PdfPage>>(barcode ?? inputName, new List<PdfPage>()));
                    parts[parts.Count - 1].Value.Add(page);
                }

                var rows = new Dictionary<string, List<string[]>>();
                var names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (var part in parts)
                {
                    string title = input.Info.Title, author = input.Info.Author, subject = input.Info.Subject, keywords = input.Info.Keywords;
                    string application = input.Info.Creator, producer = input.Info.Producer;
                    string outFolder = OutFolder, dataFolder = DataFolder;
                    UpdateData?.Invoke(pdfPath, ref title, ref author, ref subject, ref keywords, ref application, ref producer, ref outFolder, ref dataFolder);
                    if (!unlocked)
                        subject = "Evaluation version";

                    string fileName = string.Join("_", part.Key.Split(Path.GetInvalidFileNameChars()));
                    outFolder = outFolder.Replace("%barcode%", fileName);
                    dataFolder = dataFolder.Replace("%barcode%", fileName);
                    int count;
                    names.TryGetValue(fileName, out count);
                    names[fileName] = ++count;
                    if (count > 1)
                        fileName += "_" + count;

                    PdfDocument output = new PdfDocument();
                    output.Info.Title = title;
                    output.Info.Author = author;
                    output.Info.Subject = subject;
                    output.Info.Keywords = keywords;
                    output.Info.Creator = application;
                    foreach (PdfPage page in part.Value)
                        output.AddPage(page);
                    Directory.CreateDirectory(outFolder);
                    string partPath = Path.Combine(outFolder, fileName + ".pdf");
                    output.Save(partPath);

                    if (!rows.ContainsKey(dataFolder))
                        rows[dataFolder] = new List<string[]>();
                    rows[dataFolder].Add(new[] { part.Key, partPath, part.Value.Count.ToString() });
                }

                SbcTemplate template = new SbcTemplate();
                if (!string.IsNullOrEmpty(Template))
                    template.Load(Template, "");
                foreach (var data in rows)
                {
                    Directory.CreateDirectory(data.Key);
                    WriteData(Path.Combine(data.Key, inputName), data.Value, template);
                }

                result.Success = true;
                result.Template = Template ?? "";
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Error = ex.Message;
            }
            return result;
        }

        private static void WriteData(string pathWithoutExtension, List<string[]> rows, SbcTemplate template)
        {
            if (template.Format == "xlsx")
            {
                using (XLWorkbook book = new XLWorkbook())
                {
                    IXLWorksheet sheet = book.Worksheets.Add("Sheet1");
                    int row = 1;
                    if (template.XlsxHeader)
                    {
                        sheet.Cell(row, 1).Value = "Barcode";
                        sheet.Cell(row, 2).Value = "File";
                        sheet.Cell(row, 3).Value = "Pages";
                        row++;
                    }
                    foreach (string[] r in rows)
                    {
                        sheet.Cell(row, 1).Value = r[0];
                        sheet.Cell(row, 2).Value = r[1];
                        sheet.Cell(row, 2).SetHyperlink(new XLHyperlink(new Uri(r[1].Replace(" ", "%20"), UriKind.Relative)));
                        sheet.Cell(row, 3).Value = int.Parse(r[2]);
                        row++;
                    }
                    sheet.Columns().AdjustToContents();
                    book.SaveAs(pathWithoutExtension + ".xlsx");
                }
            }
            else if (template.Format == "xml")
            {
                new XElement("documents", rows.Select(r => new XElement("document", new XAttribute("barcode", r[0]), new XAttribute("pages", r[2]), r[1])))
                    .Save(pathWithoutExtension + ".xml");
            }
            else
            {
                var lines = rows.Select(r => string.Join(";", r)).ToList();
                if (template.CsvHeader)
                    lines.Insert(0, "Barcode;File;Pages");
                File.WriteAllLines(pathWithoutExtension + "." + template.CsvExt, lines);
            }
        }

        /// <summary>
        /// Returns the text of the first barcode found in the page's images, or null.
        /// </summary>
        private static string ReadBarcode(PdfPage page)
        {
            PdfDictionary xObjects = page.Resources.Elements.GetDictionary("/XObject");
            if (xObjects == null)
                return null;

            BarcodeReader reader = new BarcodeReader();
            foreach (string key in xObjects.Elements.Keys)
            {
                PdfDictionary image = xObjects.Elements.GetDictionary(key);
                if (image == null || image.Stream == null || image.Elements.GetName("/Subtype") != "/Image")
                    continue;

                string filter = Convert.ToString(image.Elements["/Filter"]);
                Result found = null;
                if (filter.Contains("/DCTDecode"))
                {
                    using (MemoryStream stream = new MemoryStream(image.Stream.Value))
                    using (Bitmap bitmap = new Bitmap(stream))
                        found = reader.Decode(bitmap);
                }
                else if (filter.Contains("/FlateDecode") && image.Elements.GetInteger("/BitsPerComponent") == 8)
                {
                    string colorSpace = Convert.ToString(image.Elements["/ColorSpace"]);
                    int width = image.Elements.GetInteger("/Width"), height = image.Elements.GetInteger("/Height");
                    if (colorSpace == "/DeviceRGB")
                        found = reader.Decode(new RGBLuminanceSource(image.Stream.UnfilteredValue, width, height, RGBLuminanceSource.BitmapFormat.RGB24));
                    else if (colorSpace == "/DeviceGray")
                        found = reader.Decode(new RGBLuminanceSource(image.Stream.UnfilteredValue, width, height, RGBLuminanceSource.BitmapFormat.Gray8));
                }
                if (found != null)
                    return found.Text;
            }
            return null;
        }
    }
}
