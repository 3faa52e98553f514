/*
 * Converts an ODT document into word-processing, web, e-book, text and raster image formats in
 * outputFolder. Convert checks the input, creates the folder and dispatches each requested format
 * to one helper; every helper loads the document with Aspose.Words and saves it under the input's
 * base name with a new extension. Only RenderToImages catches its own errors, showing them in a
 * message box; exceptions from the other helpers reach Convert, which writes them to the console
 * and goes on to the next format. Images are written one file per page.
 */
using ApplicationConfig;
using Aspose.Words.Saving;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace Document_Viewer.ViewModels.Converters
{
    public static class OdtConverter
    {
        public static void Convert(string inputFile, List<string> formats, string outputFolder)
        {
            // A missing input throws to the caller before any folder is created or any format is
            // tried.
            if (!File.Exists(inputFile))
                throw new FileNotFoundException("ODT not found: " + inputFile);

            Directory.CreateDirectory(outputFolder);

            foreach (var format in formats)
            {
                try
                {
                    // Aliases share a case: JPG and JPEG give .jpg files, and TIFF and TIF give
                    // .tiff files.
                    switch (format.ToUpperInvariant())
                    {
                        case "PDF":
                            ConvertToPdf(inputFile, outputFolder);
                            break;
                        case "DOCX":
                            ConvertToDocx(inputFile, outputFolder);
                            break;
                        case "DOC":
                            ConvertToDoc(inputFile, outputFolder);
                            break;
                        case "TXT":
                            ExtractText(inputFile, outputFolder);
                            break;
                        case "HTML":
                            ConvertToHtml(inputFile, outputFolder);
                            break;
                        case "EPUB":
                            ConvertToEpub(inputFile, outputFolder);
                            break;
                        case "RTF":
                            ConvertToRtf(inputFile, outputFolder);
                            break;
                        case "PNG":
                            RenderToImages(inputFile, outputFolder, "png");
                            break;
                        case "JPG":
                        case "JPEG":
                            RenderToImages(inputFile, outputFolder, "jpg");
                            break;
                        case "TIFF":
                        case "TIF":
                            RenderToImages(inputFile, outputFolder, "tiff");
                            break;
                        default:
                            // Caught by the catch below, so an unknown format is only logged and
                            // the loop continues.
                            throw new NotSupportedException($"ODT to {format} conversion is not supported.");
                    }
                }
                catch (Exception ex)
                {
                    // Console output is the only report for failures from helpers other than
                    // RenderToImages.
                    Console.WriteLine($"Failed to convert {Path.GetFileName(inputFile)} to {format}: {ex.Message}");
                }
            }
        }

        private static void ConvertToPdf(string input, string outputFolder)
        {
            // Each helper loads its own Document, so requesting several formats parses the file
            // once per format.
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            // The output keeps the input's base name, so report.odt becomes
            // outputFolder/report.pdf.
            doc.Save(Path.Combine(outputFolder, fileName + ".pdf"), Aspose.Words.SaveFormat.Pdf);
        }

        private static void ConvertToDocx(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            doc.Save(Path.Combine(outputFolder, fileName + ".docx"), Aspose.Words.SaveFormat.Docx);
        }

        private static void ConvertToDoc(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            doc.Save(Path.Combine(outputFolder, fileName + ".doc"), Aspose.Words.SaveFormat.Doc);
        }

        private static void ExtractText(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            // SaveFormat.Text writes the document's plain text without formatting.
            doc.Save(Path.Combine(outputFolder, fileName + ".txt"), Aspose.Words.SaveFormat.Text);
        }

        private static void ConvertToHtml(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);

            // Images are embedded in the HTML as Base64, font resources are exported as well, and
            // PrettyFormat indents the markup for reading.
            var htmlSave = new HtmlSaveOptions
            {
                ExportImagesAsBase64 = true,
                ExportFontResources = true,
                PrettyFormat = true
            };

            doc.Save(Path.Combine(outputFolder, fileName + ".html"), htmlSave);
        }

        private static void ConvertToEpub(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            doc.Save(Path.Combine(outputFolder, fileName + ".epub"), Aspose.Words.SaveFormat.Epub);
        }

        private static void ConvertToRtf(string input, string outputFolder)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(input);
            string fileName = Path.GetFileNameWithoutExtension(input);
            doc.Save(Path.Combine(outputFolder, fileName + ".rtf"), Aspose.Words.SaveFormat.Rtf);
        }

        private static void RenderToImages(string input, string outputFolder, string type)
        {
           
            try
            {
                Aspose.Words.Document doc = new Aspose.Words.Document(input);
                string fileName = Path.GetFileNameWithoutExtension(input);

                // Save all pages

                Aspose.Words.Saving.ImageSaveOptions imageOptions;

                // type is lowercased so callers can pass any casing; any value other than jpg,
                // jpeg, tiff or tif falls through to the PNG settings.
                switch (type.ToLower())
                {
                    case "jpg":
                    case "jpeg":
                        // All image formats render at 300 dpi; the PageSet.All set here is
                        // replaced in the loop below.
                        imageOptions = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Jpeg)
                        {
                            Resolution = 300,
                            PageSet = Aspose.Words.Saving.PageSet.All
                        };
                        break;

                    case "tiff":
                    case "tif":
                        // TIFF output also sets LZW compression, which is lossless.
                        imageOptions = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                        {
                            Resolution = 300,
                            TiffCompression = Aspose.Words.Saving.TiffCompression.Lzw,
                            PageSet = Aspose.Words.Saving.PageSet.All
                        };
                        break;

                    case "png":
                    default:
                        imageOptions = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Png)
                        {
                            Resolution = 300,
                            PageSet = Aspose.Words.Saving.PageSet.All
                        };
                        break;
                }

                // Saving one page per call gives one file per page: PageSet(i) is zero-based and
                // the names are one-based, so a 3-page document with type png yields
                // name_Page1.png, name_Page2.png and name_Page3.png.
                for (int i = 0; i < doc.PageCount; i++)
                {
                    imageOptions.PageSet = new Aspose.Words.Saving.PageSet(i);
                    // The extension is the type string as passed, so "tiff" gives .tiff and "jpg"
                    // gives .jpg.
                    string outputPath = Path.Combine(outputFolder, $"{fileName}_Page{i + 1}.{type}");
                    doc.Save(outputPath, imageOptions);
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown, and no further
                // pages are saved after a failure.
                System.Windows.MessageBox.Show(ex.ToString(), "Exception Details", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }


    }
}
