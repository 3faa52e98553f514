/*
 * Stand-in for the spreadsheet library's CSV workbook: reads a CSV into one worksheet and saves it
 * by handing the work to LibreOffice Calc headless (XLSX, XLS, PDF, HTML, tab-delimited text, ODS,
 * SpreadsheetML) and Ghostscript (XPS, from LibreOffice's PDF). JSON is written here.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Stubs;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Xlsx, Excel97To2003, Pdf, Html, TabDelimited, Ods, SpreadsheetML, Xps
    }

    public class TxtLoadOptions
    {
        public char Separator { get; set; } = ',';
    }

    /// <summary>Writes the first row's cells as keys of one object per later row.</summary>
    public class JsonSaveOptions
    {
    }

    public class Worksheet
    {
        internal readonly List<string[]> Rows;

        internal Worksheet(List<string[]> rows)
        {
            Rows = rows;
        }
    }

    public class Workbook
    {
        private readonly string path;
        private readonly char separator;

        /// <summary>Reads a CSV (UTF-8, quotes may hold separators, newlines and doubled quotes).</summary>
        public Workbook(string path, TxtLoadOptions options)
        {
            this.path = Path.GetFullPath(path);
            separator = options.Separator;
            Worksheets = new[] { new Worksheet(ReadCsv(File.ReadAllText(path), separator)) };
        }

        public IReadOnlyList<Worksheet> Worksheets { get; }

        public void Save(string fileName, SaveFormat format)
        {
            string inputFilter = $"CSV:{(int)separator},34,76,1";
            if (format == SaveFormat.Xps)
            {
                string folder = OutsidePrograms.NewTempFolder();
                try
                {
                    string pdf = Path.Combine(folder, "workbook.pdf");
                    OutsidePrograms.LibreOffice(path, "pdf", pdf, inputFilter);
                    OutsidePrograms.PdfToXps(pdf, fileName);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
                return;
            }
            string convertTo =
                format == SaveFormat.Xlsx ? "xlsx:Calc MS Excel 2007 XML" :
                format == SaveFormat.Excel97To2003 ? "xls:MS Excel 97" :
                format == SaveFormat.Pdf ? "pdf" :
                format == SaveFormat.Html ? "html:HTML (StarCalc)" :
                format == SaveFormat.Ods ? "ods" :
                format == SaveFormat.SpreadsheetML ? "xml:MS Excel 2003 XML" :
                "txt:Text - txt - csv (StarCalc):9,34,76,1,,0,false";   // quotes only where needed
            OutsidePrograms.LibreOffice(path, convertTo, fileName, inputFilter);
        }

        public void Save(string fileName, JsonSaveOptions options)
        {
            List<string[]> rows = Worksheets[0].Rows;
            var records = rows.Skip(1).Select(row => rows[0]
                .Select((key, i) => new { key, value = i < row.Length ? row[i] : "" })
                .GroupBy(cell => cell.key)
                .ToDictionary(group => group.Key, group => group.First().value)).ToList();
            var jsonOptions = new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            File.WriteAllText(fileName, JsonSerializer.Serialize(records, jsonOptions));
        }

        private static List<string[]> ReadCsv(string text, char separator)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == separator || c == '\n' || c == '\r')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    if (c == separator)
                        continue;
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    rows.Add(row.ToArray());
                    row.Clear();
                }
                else
                    field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row.ToArray());
            }
            return rows;
        }
    }
}
