// Stand-in for the PDFCompress PDF compressor: rewrites a PDF with PDFsharp's compression options,
// read from a compressor profile (<ProfilesFolder>\<name>.ppc, XML). Locked until Unlock(true).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace PDFCompress
{
    public class PdfCompressionResult
    {
        public string Error { get; set; } = "";
    }

    public class CompressorErrors : List<string>
    {
        public override string ToString()
        {
            return string.Join(Environment.NewLine, this);
        }
    }

    public class PDFCompressor
    {
        private static bool unlocked;

        public static void Unlock(bool unlock)
        {
            unlocked = unlock;
        }

        public string ProfilesFolder { get; set; } = "";
        public string Suffix { get; set; } = "";
        public CompressorErrors Errors { get; } = new CompressorErrors();
        public bool CompressContentStreams { get; set; } = true;
        public PdfFlateEncodeMode FlateMode { get; set; } = PdfFlateEncodeMode.BestCompression;

        private string ProfilePath(string name)
        {
            return Path.Combine(ProfilesFolder, name + ".ppc");
        }

        /// <summary>
        /// "&lt;default&gt;", "&lt;Standard&gt;" and a profile without a file give the default settings.
        /// </summary>
        public void LoadProfile(string name)
        {
            CompressContentStreams = true;
            FlateMode = PdfFlateEncodeMode.BestCompression;
            string path = ProfilePath(name);
            if (name == "<default>" || name == "<Standard>" || !File.Exists(path))
                return;
            XElement root = XDocument.Load(path).Root;
            CompressContentStreams = (bool?)root.Element("compress-content-streams") ?? true;
            FlateMode = (PdfFlateEncodeMode)Enum.Parse(typeof(PdfFlateEncodeMode), (string)root.Element("flate-mode") ?? "BestCompression");
        }

        internal void SaveProfile(string name)
        {
            Directory.CreateDirectory(ProfilesFolder);
            new XElement("pdf-compressor",
                new XElement("compress-content-streams", CompressContentStreams),
                new XElement("flate-mode", FlateMode)).Save(ProfilePath(name));
        }

        /// <summary>
        /// Returns 1 when the compressed file was written, 0 with a reason in Errors otherwise.
        /// </summary>
        public int Compress(string inFile, string outFile, PdfCompressionResult result)
        {
            Errors.Clear();
            if (!unlocked)
            {
                Errors.Add("PDF compression is not licensed");
                return 0;
            }
            try
            {
                PdfDocument document = PdfReader.Open(inFile, PdfDocumentOpenMode.Modify);
                document.Options.NoCompression = false;
                document.Options.CompressContentStreams = CompressContentStreams;
                document.Options.FlateEncodeMode = FlateMode;
                if (CompressContentStreams)
                {
                    // PDFsharp writes the XMP metadata anew on saving, so the old one is dropped.
                    PdfReference metadata = document.Internals.Catalog.Elements.GetReference("/Metadata");
                    if (metadata != null)
                    {
                        document.Internals.Catalog.Elements.Remove("/Metadata");
                        document.Internals.RemoveObject(metadata.Value);
                    }
                    // Streams without a filter are flate-encoded; filtered ones stay as they are.
                    foreach (PdfDictionary dictionary in document.Internals.GetAllObjects().OfType<PdfDictionary>())
                    {
                        if (dictionary.Stream != null && dictionary.Elements["/Filter"] == null)
                            dictionary.Stream.Zip();
                    }
                }
                MemoryStream compressed = new MemoryStream();
                document.Save(compressed);
                if (compressed.Length >= new FileInfo(inFile).Length)
                {
                    Errors.Add("File is already compressed");
                    return 0;
                }
                outFile = Path.Combine(Path.GetDirectoryName(outFile), Path.GetFileNameWithoutExtension(outFile) + Suffix + Path.GetExtension(outFile));
                File.WriteAllBytes(outFile, compressed.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
                Errors.Add(ex.Message);
                return 0;
            }
        }
    }
}
