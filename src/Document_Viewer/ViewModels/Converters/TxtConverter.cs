/*
 * Turns a plain-text file into a word-processing document and saves it in each requested format in
 * outputFolder. Convert checks the input, creates the folder and calls ConvertSingle per format;
 * ConvertSingle reads the whole file, writes its text into a new Aspose.Words document through a
 * DocumentBuilder and saves it. Errors inside ConvertSingle, including unsupported formats, are
 * passed on to Convert, which writes them to the console and goes on with the next format.
 */
using ApplicationConfig;
using Aspose.Words;
using System;
using System.Collections.Generic;
using System.IO;

namespace Document_Viewer.ViewModels.Converters
{
    public static class TxtConverter
    {
        public static void Convert(string txtPath, IEnumerable<string> targetFormats, string outputFolder)
        {
            // A missing input is the only error the caller sees as an exception.
            if (!File.Exists(txtPath))
                throw new FileNotFoundException("TXT file not found: " + txtPath);

            Directory.CreateDirectory(outputFolder);

            foreach (var format in targetFormats)
            {
                try
                {
                    ConvertSingle(txtPath, format, outputFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Failed to convert {Path.GetFileName(txtPath)} to {format}: {ex.Message}");
                }
            }
        }

        private static void ConvertSingle(string txtPath, string format, string outputFolder)
        {
            try
            {
                // The file is read whole into memory for each format; ReadAllText picks the
                // encoding from a byte order mark or defaults to UTF-8.
                string fileName = Path.GetFileNameWithoutExtension(txtPath);

                // Write TXT content into Word Document
                string content = File.ReadAllText(txtPath);

                // The document starts empty, so the output holds only the file's text, with no
                // formatting beyond the document defaults.
                Aspose.Words.Document doc = new Aspose.Words.Document();
                Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
                // Write inserts the whole text at the builder's position, which is the start of
                // the empty document.
                builder.Write(content);

                // Save based on format
                string outputPathFile;

                // ToUpperInvariant makes the match ignore case; for example notes.txt with "pdf"
                // becomes outputFolder/notes.pdf.
                switch (format.ToUpperInvariant())
                {
                    case "PDF":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".pdf");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Pdf);
                        break;

                    case "DOCX":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".docx");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Docx);
                        break;

                    case "DOC":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".doc");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Doc);
                        break;

                    case "RTF":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".rtf");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Rtf);
                        break;

                    case "HTML":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".html");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Html);
                        break;

                    case "ODT":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".odt");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Odt);
                        break;

                    case "EPUB":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".epub");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Epub);
                        break;

                    // MHTML packs the page and its resources into one file.
                    case "MHTML":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".mhtml");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Mhtml);
                        break;

                    // XPS output is a fixed-layout rendering of the document pages.
                    case "XPS":
                        outputPathFile = Path.Combine(outputFolder, fileName + ".xps");
                        doc.Save(outputPathFile, Aspose.Words.SaveFormat.Xps);
                        break;

                    default:
                        // Passed on by the catch below, so Convert reports the unsupported format.
                        throw new NotSupportedException($"TXT to {format} conversion is not supported.");
                }
            }
            catch
            {
                throw;
            }


        }
    }
}
