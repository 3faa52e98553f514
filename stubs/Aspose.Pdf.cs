/*
 * Stand-in for Aspose.Pdf: a document of pages holding text fragments and images. Save writes
 * the pages as one HTML file (a page break before each page after the first) and hands it to
 * LibreOffice (Stubs.OutsidePrograms) for the PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Stubs;

namespace Aspose.Pdf
{
    /// <summary>Something a page holds; it writes itself as the inside of an HTML paragraph.</summary>
    public abstract class BaseParagraph
    {
        internal abstract string ToHtml();
    }

    /// <summary>An image shown from a file path, shrunk to fit the page.</summary>
    public class Image : BaseParagraph
    {
        public string File { get; set; }

        internal override string ToHtml()
        {
            string path = Path.GetFullPath(File);
            using (var picture = System.Drawing.Image.FromFile(path))
            {
                // About the text area of an A4 page in LibreOffice, in pixels at 96 dpi.
                double scale = Math.Min(1, Math.Min(640.0 / picture.Width, 900.0 / picture.Height));
                return $"<img src=\"{new Uri(path).AbsoluteUri}\" width=\"{(int)(picture.Width * scale)}\" " +
                    $"height=\"{(int)(picture.Height * scale)}\">";
            }
        }
    }

    public class Page
    {
        public List<BaseParagraph> Paragraphs { get; } = new List<BaseParagraph>();
    }

    public class PageCollection : List<Page>
    {
        /// <summary>Adds an empty page at the end and returns it.</summary>
        public Page Add()
        {
            var page = new Page();
            Add(page);
            return page;
        }
    }

    public class Document
    {
        public PageCollection Pages { get; } = new PageCollection();

        /// <summary>Writes the document as a PDF file.</summary>
        public void Save(string outputPath)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>\n");
            for (int i = 0; i < Pages.Count; i++)
            {
                // LibreOffice honours the page break on a <p>, not on a <div>.
                string tag = i == 0 ? "<p>" : "<p style=\"page-break-before:always\">";
                foreach (string part in Pages[i].Paragraphs.Select(p => p.ToHtml()).DefaultIfEmpty("&nbsp;"))
                {
                    html.Append(tag).Append(part).Append("</p>\n");
                    tag = "<p>";
                }
            }
            html.Append("</body></html>");

            string folder = OutsidePrograms.NewTempFolder();
            try
            {
                string htmlPath = Path.Combine(folder, "document.html");
                File.WriteAllText(htmlPath, html.ToString(), new UTF8Encoding(false));
                // Opened in Writer: the Writer/Web PDF export drops the first lines.
                OutsidePrograms.LibreOffice(htmlPath, "pdf:writer_pdf_Export", Path.GetFullPath(outputPath),
                    "HTML (StarWriter)");
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

namespace Aspose.Pdf.Text
{
    /// <summary>Text whose line breaks are kept.</summary>
    public class TextFragment : BaseParagraph
    {
        private readonly string text;

        public TextFragment(string text)
        {
            this.text = text;
        }

        internal override string ToHtml() =>
            WebUtility.HtmlEncode(text ?? "").Replace("\r\n", "\n").Replace("\n", "<br>");
    }
}
