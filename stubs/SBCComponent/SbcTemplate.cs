// Stand-in for the SBCComponent data file template: an XML file whose elements give the data file
// format (csv, xlsx, xml) and what to do with existing targets.
using System.IO;
using System.Xml.Linq;

namespace SBCComponent
{
    public class SbcTemplate
    {
        public string Format { get; private set; } = "csv";
        public bool Single { get; private set; }
        public int Existing { get; private set; }
        public string CsvExt { get; private set; } = "csv";
        public bool CsvHeader { get; private set; }
        public bool XlsxHeader { get; private set; }

        /// <summary>
        /// A relative template path is taken from baseFolder.
        /// </summary>
        public void Load(string path, string baseFolder)
        {
            XElement root = XDocument.Load(Path.Combine(baseFolder ?? "", path)).Root;
            Format = ((string)root.Element("format") ?? Format).Trim().ToLower();
            Single = (bool?)root.Element("single") ?? false;
            Existing = (int?)root.Element("existing") ?? 0;
            CsvExt = ((string)root.Element("csv-ext") ?? CsvExt).Trim().TrimStart('.');
            CsvHeader = (bool?)root.Element("csv-header") ?? false;
            XlsxHeader = (bool?)root.Element("xlsx-header") ?? false;
        }
    }
}
