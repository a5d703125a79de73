// Stand-in for Aspose.Cells (not usable here: paid licence), handing on to ClosedXML. Row and
// column indices are 0-based, as the callers use them.
using System;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class ReplaceOptions
    {
        public bool CaseSensitive { get; set; }
        public bool MatchEntireCellContents { get; set; }
    }

    public class Workbook
    {
        private readonly XLWorkbook book;

        /// <summary>
        /// A new workbook has one empty sheet, "Sheet1".
        /// </summary>
        public Workbook()
        {
            book = new XLWorkbook();
            book.Worksheets.Add("Sheet1");
        }

        public Workbook(string path)
        {
            // ClosedXML opens only Excel Open XML files, unlike Aspose.Cells, which also reads
            // formats such as xls and csv.
            book = new XLWorkbook(path);
        }

        public WorksheetCollection Worksheets
        {
            get { return new WorksheetCollection(book); }
        }

        public void Save(string path)
        {
            // The workbook is written as Excel Open XML whatever the extension, unlike
            // Aspose.Cells, which picks the save format from the file extension.
            book.SaveAs(path);
        }

        /// <summary>
        /// Replaces text in every text cell of every sheet.
        /// </summary>
        public void Replace(string oldValue, string newValue, ReplaceOptions options)
        {
            StringComparison comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (IXLCell cell in book.Worksheets.SelectMany(ws => ws.CellsUsed()).Where(c => c.DataType == XLDataType.Text))
            {
                string text = cell.GetString();
                string result = text;
                if (options.MatchEntireCellContents)
                {
                    if (string.Equals(text, oldValue, comparison))
                        result = newValue;
                }
                else
                {
                    for (int i = result.IndexOf(oldValue, comparison); i >= 0; i = result.IndexOf(oldValue, i + newValue.Length, comparison))
                        result = result.Substring(0, i) + newValue + result.Substring(i + oldValue.Length);
                }
                if (result != text)
                    cell.Value = result;
            }
        }
    }

    public class WorksheetCollection
    {
        private readonly XLWorkbook book;

        internal WorksheetCollection(XLWorkbook book)
        {
            this.book = book;
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(book.Worksheet(index + 1)); }
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        public Cells Cells
        {
            get { return new Cells(sheet); }
        }

        public HyperlinkCollection Hyperlinks
        {
            get { return new HyperlinkCollection(sheet); }
        }

        public void AutoFitColumns()
        {
            sheet.Columns().AdjustToContents();
        }
    }

    public class Cells
    {
        private readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// The range from A1 to the last used cell.
        /// </summary>
        public Range MaxDisplayRange
        {
            get
            {
                IXLCell last = sheet.LastCellUsed();
                return last == null ? CreateRange(0, 0, 1, 1) : new Range(sheet.Range(sheet.Cell(1, 1), last));
            }
        }

        public Range CreateRange(int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            return new Range(sheet.Range(firstRow + 1, firstColumn + 1, firstRow + rowCount, firstColumn + columnCount));
        }

        public Range CreateRange(string address)
        {
            return new Range(sheet.Range(address));
        }
    }

    public class Range
    {
        private readonly IXLRange range;

        internal Range(IXLRange range)
        {
            this.range = range;
        }

        public int FirstRow
        {
            get { return range.RangeAddress.FirstAddress.RowNumber - 1; }
        }

        public int FirstColumn
        {
            get { return range.RangeAddress.FirstAddress.ColumnNumber - 1; }
        }

        public int RowCount
        {
            get { return range.RowCount(); }
        }

        public int ColumnCount
        {
            get { return range.ColumnCount(); }
        }

        public string Address
        {
            get { return range.RangeAddress.ToString(); }
        }

        /// <summary>
        /// Copies the source's values, styles and hyperlinks to this range's top left cell.
        /// </summary>
        public void Copy(Range source)
        {
            range.FirstCell().CopyFrom(source.range);
        }
    }

    public class HyperlinkCollection
    {
        private readonly IXLWorksheet sheet;

        internal HyperlinkCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count
        {
            get { return sheet.Hyperlinks.Count(); }
        }

        public Hyperlink this[int index]
        {
            get { return new Hyperlink(sheet.Hyperlinks.ElementAt(index)); }
        }
    }

    public class Hyperlink
    {
        private readonly XLHyperlink link;

        internal Hyperlink(XLHyperlink link)
        {
            this.link = link;
        }

        /// <summary>
        /// The address as stored in the file.
        /// </summary>
        public string Address
        {
            get { return link.IsExternal ? link.ExternalAddress.OriginalString : link.InternalAddress; }
            set { link.ExternalAddress = new Uri(value, UriKind.Relative); }
        }
    }
}
