// Stand-in for Vintasoft.Imaging.Pdf (not served here), handing on to PDFsharp: open or create a
// PDF, append pages from another document and save the changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf.IO;

namespace Vintasoft.Imaging.Pdf
{
    public class PdfFormat
    {
        internal int Version { get; }

        public PdfFormat(string version, bool compressStreams, bool binaryFormat)
        {
            Version = int.Parse(version.Replace(".", ""));
        }
    }

    public class PdfPage
    {
        internal PdfSharp.Pdf.PdfPage Page { get; }

        internal PdfPage(PdfSharp.Pdf.PdfPage page)
        {
            Page = page;
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PdfPageCollection(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public void AddRange(PdfPage[] pages)
        {
            foreach (PdfPage page in pages)
                document.AddPage(page.Page);
        }

        public IEnumerator<PdfPage> GetEnumerator()
        {
            foreach (PdfSharp.Pdf.PdfPage page in document.Pages)
                yield return new PdfPage(page);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PdfDocument : IDisposable
    {
        private readonly string path;
        private PdfSharp.Pdf.PdfDocument document;

        /// <summary>
        /// FileMode.Create starts a new empty document saved at path; the other modes open the existing one.
        /// </summary>
        public PdfDocument(string path, FileMode mode, PdfFormat format)
        {
            this.path = path;
            if (mode == FileMode.Create)
                document = new PdfSharp.Pdf.PdfDocument { Version = format.Version };
            else
                document = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
        }

        /// <summary>
        /// A read-only document can hand its pages on to another document.
        /// </summary>
        public PdfDocument(string path, bool readOnly)
        {
            this.path = path;
            document = PdfReader.Open(path, readOnly ? PdfDocumentOpenMode.Import : PdfDocumentOpenMode.Modify);
        }

        public PdfPageCollection Pages
        {
            get { return new PdfPageCollection(document); }
        }

        public void SaveChanges()
        {
            document.Save(path);
        }

        public void Dispose()
        {
            document?.Dispose();
            document = null;
        }
    }
}
