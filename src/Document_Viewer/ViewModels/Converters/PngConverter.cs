/*
 * Converts a PNG image into other raster formats through System.Drawing, or into a one-page PDF
 * through Aspose.PDF. Convert checks the input and calls ConvertSingle per format, which chooses
 * between SaveImage and ExportPdf. Every method catches its own errors: the inner ones show the
 * full exception in a message box, while Convert passes a missing-file error on to its caller.
 */
using Aspose.Pdf.Text;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using Image = Aspose.Pdf.Image;

namespace Document_Viewer.ViewModels.Converters
{
    public static class PngConverter
    {
        public static void Convert(string pngPath, IEnumerable<string> targetFormats, string outputFolder)
        {
            try {
            // The outer catch in this same method passes this throw on to the caller.
            if (!File.Exists(pngPath))
                throw new FileNotFoundException("PNG file not found: " + pngPath);

            Directory.CreateDirectory(outputFolder);

            foreach (var format in targetFormats)
            {
                try
                {
                    // ConvertSingle shows its own errors, so the loop continues through the
                    // remaining formats.
                    ConvertSingle(pngPath, format, outputFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Failed to convert {Path.GetFileName(pngPath)} to {format}: {ex.Message}");
                }
            }
            }
            catch
            {
                throw;
            }
        }

        private static void ConvertSingle(string pngPath, string format, string outputFolder)
        {
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(pngPath);

                // JPG/JPEG and TIFF/TIF are aliases; the extensions written are .jpg and .tiff.
                switch (format.ToUpperInvariant())
                {
                    case "JPG":
                    case "JPEG":
                        SaveImage(pngPath, outputFolder, fileName, ImageFormat.Jpeg, "jpg");
                        break;

                    case "BMP":
                        SaveImage(pngPath, outputFolder, fileName, ImageFormat.Bmp, "bmp");
                        break;

                    case "GIF":
                        SaveImage(pngPath, outputFolder, fileName, ImageFormat.Gif, "gif");
                        break;

                    case "TIFF":
                    case "TIF":
                        SaveImage(pngPath, outputFolder, fileName, ImageFormat.Tiff, "tiff");
                        break;

                    case "PDF":
                        ExportPdf(pngPath, outputFolder, fileName);
                        break;

                    default:
                        // An unsupported format is reported through the message box below.
                        throw new NotSupportedException($"PNG to {format} conversion is not supported.");
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "Exception Details", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        private static void SaveImage(string imagePath, string outputFolder, string fileName, ImageFormat imageFormat, string extension)
        {
            try
            {
                // The using block disposes the image after saving, which releases the lock
                // System.Drawing holds on the source file.
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(imagePath))
                {
                    // The image is re-encoded with System.Drawing's encoder for the given
                    // ImageFormat; for example photo.png with "bmp" becomes
                    // outputFolder/photo.bmp.
                    image.Save(Path.Combine(outputFolder, fileName + "." + extension), imageFormat);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "Exception Details", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private static void ExportPdf(string imagePath, string outputFolder, string fileName)
        {
           
            try
            {
                // Creates a new document with one page; the image is added to that page as a
                // paragraph.
                Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document();
                Aspose.Pdf.Page page = pdfDoc.Pages.Add();

                Image img = new Image();
                img.File = imagePath;

                page.Paragraphs.Add(img);
                pdfDoc.Save(Path.Combine(outputFolder, fileName + ".pdf"));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "Exception Details", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
