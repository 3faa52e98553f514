/*
 * Stand-in for Aspose.Words documents: hands the work to LibreOffice, which converts the loaded
 * file (or a new document's text, imported as UTF-8 text), to Ghostscript for XPS and to Poppler
 * for page counts and page images. MHTML is LibreOffice's HTML wrapped by MimeKit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Words.Saving;
using MimeKit;
using Stubs;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Pdf, Docx, Doc, Rtf, Html, Odt, Epub, Mhtml, Xps, Text, Png, Jpeg, Tiff
    }

    /// <summary>A document file, or a new document holding the text of its builders.</summary>
    public class Document
    {
        // LibreOffice --convert-to values, in SaveFormat order up to Text.
        private static readonly string[] Filters =
        {
            "pdf", "docx:MS Word 2007 XML", "doc:MS Word 97", "rtf", "html", "odt", "epub",
            null, null, "txt:Text (encoded):UTF8"
        };

        private const string EmbeddedHtml = "html:HTML (StarWriter):EmbedImages";

        private readonly string path;
        private readonly StringBuilder text = new StringBuilder();
        private byte[] pdf;

        public Document()
        {
        }

        public Document(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("Document not found: " + path, path);
            this.path = Path.GetFullPath(path);
        }

        /// <summary>Pages of the PDF that LibreOffice makes, counted by pdfinfo.</summary>
        public int PageCount
        {
            get
            {
                string folder = OutsidePrograms.NewTempFolder();
                try
                {
                    string info = OutsidePrograms.Run("pdfinfo", $"\"{WritePdf(folder)}\"");
                    return int.Parse(Regex.Match(info, @"^Pages:\s*(\d+)", RegexOptions.Multiline).Groups[1].Value);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        public void Save(string fileName, SaveFormat format)
        {
            Save(fileName, format, null);
        }

        public void Save(string fileName, SaveOptions options)
        {
            Save(fileName, options.Format, options);
        }

        /// <summary>Text for a new document; a loaded file keeps its own content.</summary>
        internal void Append(string value)
        {
            text.Append(value);
            pdf = null;
        }

        private void Save(string fileName, SaveFormat format, SaveOptions options)
        {
            string folder = OutsidePrograms.NewTempFolder();
            try
            {
                if (format == SaveFormat.Xps)
                {
                    OutsidePrograms.PdfToXps(WritePdf(folder), fileName);
                }
                else if (format == SaveFormat.Mhtml)
                {
                    string html = Path.Combine(folder, "page.html");
                    Convert(EmbeddedHtml, html, folder);
                    var message = new MimeMessage { Subject = Path.GetFileNameWithoutExtension(fileName) };
                    message.Body = new TextPart("html")
                    {
                        Text = File.ReadAllText(html),
                        ContentTransferEncoding = ContentEncoding.QuotedPrintable
                    };
                    message.WriteTo(fileName);
                }
                else if (format >= SaveFormat.Png)
                {
                    SaveImage(fileName, format, options as ImageSaveOptions ?? new ImageSaveOptions(format), folder);
                }
                else
                {
                    bool embed = (options as HtmlSaveOptions)?.ExportImagesAsBase64 == true;
                    Convert(embed ? EmbeddedHtml : Filters[(int)format], fileName, folder);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Renders page PageSet.Index + 1 with pdftoppm.</summary>
        private void SaveImage(string fileName, SaveFormat format, ImageSaveOptions options, string folder)
        {
            string pdfPath = WritePdf(folder), prefix = Path.Combine(folder, "page");
            string type = format == SaveFormat.Png ? "png" : format == SaveFormat.Jpeg ? "jpeg" : "tiff";
            string extra = format == SaveFormat.Tiff
                ? " -tiffcompression " + options.TiffCompression.ToString().ToLowerInvariant() : "";
            int page = options.PageSet.Index + 1;
            OutsidePrograms.Run("pdftoppm", $"-r {options.Resolution.ToString(CultureInfo.InvariantCulture)} " +
                $"-f {page} -l {page} -singlefile -{type}{extra} \"{pdfPath}\" \"{prefix}\"");
            File.Copy(prefix + (type == "png" ? ".png" : type == "jpeg" ? ".jpg" : ".tif"), fileName, true);
        }

        /// <summary>Writes the document as PDF into folder; LibreOffice runs once until it changes.</summary>
        private string WritePdf(string folder)
        {
            string pdfPath = Path.Combine(folder, "document.pdf");
            if (pdf == null)
            {
                Convert("pdf", pdfPath, folder);
                pdf = File.ReadAllBytes(pdfPath);
            }
            else
            {
                File.WriteAllBytes(pdfPath, pdf);
            }
            return pdfPath;
        }

        /// <summary>Converts the file, or the text written to folder, with LibreOffice.</summary>
        private void Convert(string convertTo, string outputPath, string folder)
        {
            if (path != null)
            {
                OutsidePrograms.LibreOffice(path, convertTo, outputPath);
                return;
            }
            string source = Path.Combine(folder, "document.txt");
            File.WriteAllText(source, text.ToString(), new UTF8Encoding(false));
            OutsidePrograms.LibreOffice(source, convertTo, outputPath, "Text (encoded):UTF8");
        }
    }

    /// <summary>Writes text into a new document.</summary>
    public class DocumentBuilder
    {
        private readonly Document document;

        public DocumentBuilder(Document document)
        {
            this.document = document;
        }

        public void Write(string text)
        {
            document.Append(text);
        }
    }
}
