/*
 * Converts an RTF document into word-processing, web, text, e-book and XPS formats in outputFolder
 * using Aspose.Words. Convert checks the input, creates the folder and calls ConvertSingle per
 * format; ConvertSingle loads the RTF and saves it under the input's base name with the new
 * extension. ConvertSingle passes every exception on to Convert, which writes it to the console,
 * so a failed or unsupported format produces no file but is reported.
 */
using ApplicationConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;


namespace Document_Viewer.ViewModels.Converters
{
        public static class RtfConverter
        {
            public static void Convert(string rtfPath, IEnumerable<string> targetFormats, string outputFolder)
            {
                // Only a missing input reaches the caller as an exception.
                if (!File.Exists(rtfPath))
                    throw new FileNotFoundException("RTF file not found: " + rtfPath);

                Directory.CreateDirectory(outputFolder);

                foreach (var format in targetFormats)
                {
                    try
                    {
                        ConvertSingle(rtfPath, format, outputFolder);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Failed to convert {Path.GetFileName(rtfPath)} to {format}: {ex.Message}");
                    }
                }
            }

            private static void ConvertSingle(string rtfPath, string format, string outputFolder)
            {
                try
                {

                    // The document is loaded again for every requested format.
                    Aspose.Words.Document doc = new Aspose.Words.Document(rtfPath);
                    string outputFile = Path.GetFileNameWithoutExtension(rtfPath);

                    // ToUpper makes the match ignore case; for example "docx" for notes.rtf writes
                    // outputFolder/notes.docx.
                    switch (format.ToUpper())
                    {
                        case "PDF":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".pdf"), Aspose.Words.SaveFormat.Pdf);
                            break;
                        case "DOCX":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".docx"), Aspose.Words.SaveFormat.Docx);
                            break;
                        case "DOC":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".doc"), Aspose.Words.SaveFormat.Doc);
                            break;
                        case "TXT":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".txt"), Aspose.Words.SaveFormat.Text);
                            break;
                        case "HTML":
                            // SaveFormat.Html writes HTML, while the MHTML case below packs the
                            // page and its resources into one file.
                            doc.Save(Path.Combine(outputFolder, outputFile + ".html"), Aspose.Words.SaveFormat.Html);
                            break;
                        case "ODT":
                            // ODT output uses the OpenDocument text format.
                            doc.Save(Path.Combine(outputFolder, outputFile + ".odt"), Aspose.Words.SaveFormat.Odt);
                            break;
                        case "EPUB":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".epub"), Aspose.Words.SaveFormat.Epub);
                            break;
                        case "MHTML":
                            doc.Save(Path.Combine(outputFolder, outputFile + ".mhtml"), Aspose.Words.SaveFormat.Mhtml);
                            break;
                        case "XPS":
                            // XPS output is a fixed-layout page rendering of the document.
                            doc.Save(Path.Combine(outputFolder, outputFile + ".xps"), Aspose.Words.SaveFormat.Xps);
                            break;
                        default:
                            // Passed on by the catch below, so Convert reports the unknown
                            // format.
                            throw new NotSupportedException($"RTF to {format} conversion is not supported.");
                    }
                }
                catch
                {
                    throw;
                }


            }
        }
}
