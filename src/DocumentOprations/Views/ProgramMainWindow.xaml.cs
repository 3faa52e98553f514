/*
 * The converter screen: the header menu, an input file, the target formats that the file's
 * converter handles, and Convert, which runs that converter into a folder "Converted" beside the
 * input while LoadingWindow1 is shown.
 */
using Document_Viewer.ViewModels;
using Document_Viewer.ViewModels.Converters;
using Document_Viewer.Views;
using DocumentOprations.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DocumentOprations.Views
{
    public partial class MainWindow : Window
    {
        private static readonly Dictionary<string, string> Descriptions = new Dictionary<string, string>
        {
            ["PDF"] = "PDF document", ["DOCX"] = "Word document", ["DOC"] = "Word 97-2003 document",
            ["RTF"] = "Rich Text Format", ["TXT"] = "Plain text", ["HTML"] = "Web page",
            ["ODT"] = "OpenDocument text", ["EPUB"] = "E-book", ["MHTML"] = "Single-file web page",
            ["XPS"] = "XPS document", ["XLSX"] = "Excel workbook", ["XLS"] = "Excel 97-2003 workbook",
            ["ODS"] = "OpenDocument spreadsheet", ["XML"] = "SpreadsheetML", ["JSON"] = "JSON records",
            ["EML"] = "E-mail message", ["PNG"] = "PNG image", ["JPG"] = "JPEG image",
            ["TIFF"] = "TIFF image", ["BMP"] = "Bitmap image", ["GIF"] = "GIF image"
        };

        // The formats that each input's converter handles.
        private static readonly Dictionary<string, string[]> Formats = new Dictionary<string, string[]>
        {
            [".csv"] = new[] { "XLSX", "XLS", "PDF", "HTML", "TXT", "ODS", "XML", "XPS", "JSON" },
            [".eml"] = new[] { "TXT", "HTML", "PDF", "EML" },
            [".msg"] = new[] { "TXT", "HTML", "PDF", "EML" },
            [".odt"] = new[] { "PDF", "DOCX", "DOC", "TXT", "HTML", "EPUB", "RTF", "PNG", "JPG", "TIFF" },
            [".png"] = new[] { "JPG", "BMP", "GIF", "TIFF", "PDF" },
            [".rtf"] = new[] { "PDF", "DOCX", "DOC", "TXT", "HTML", "ODT", "EPUB", "MHTML", "XPS" },
            [".txt"] = new[] { "PDF", "DOCX", "DOC", "RTF", "HTML", "ODT", "EPUB", "MHTML", "XPS" }
        };

        private string _inputFile;

        public MainWindow()
        {
            InitializeComponent();
            Title = CommanConstants.ToolName;
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Documents|*.csv;*.eml;*.msg;*.odt;*.png;*.rtf;*.txt"
            };
            if (dialog.ShowDialog(this) != true)
                return;

            _inputFile = dialog.FileName;
            InputFileText.Text = _inputFile;
            FormatList.ItemsSource = Formats[Path.GetExtension(_inputFile).ToLower()]
                .Select(format => new ConversionRule { TargetExtension = format, Description = Descriptions[format] })
                .ToList();
        }

        private async void Convert_Click(object sender, RoutedEventArgs e)
        {
            List<string> formats = FormatList.SelectedItems.Cast<ConversionRule>().Select(rule => rule.TargetExtension).ToList();
            if (_inputFile == null || formats.Count == 0)
            {
                MessageBox.Show("Choose an input file and at least one format.", Title);
                return;
            }

            string inputFile = _inputFile;
            string outputFolder = Path.Combine(Path.GetDirectoryName(inputFile), "Converted");
            var loading = new LoadingWindow1 { Owner = this };
            loading.Show();
            string message;
            try
            {
                await Task.Run(() => Convert(inputFile, formats, outputFolder));
                message = "Converted files are saved to:\n" + outputFolder;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            finally
            {
                loading.Close();
            }
            MessageBox.Show(message, Title);
        }

        private static void Convert(string inputFile, List<string> formats, string outputFolder)
        {
            switch (Path.GetExtension(inputFile).ToLower())
            {
                case ".csv":
                    CsvConverter.Convert(inputFile, formats, outputFolder);
                    break;
                case ".eml":
                case ".msg":
                    EmailConverter.Convert(inputFile, formats, outputFolder);
                    break;
                case ".odt":
                    OdtConverter.Convert(inputFile, formats, outputFolder);
                    break;
                case ".png":
                    PngConverter.Convert(inputFile, formats, outputFolder);
                    break;
                case ".rtf":
                    RtfConverter.Convert(inputFile, formats, outputFolder);
                    break;
                case ".txt":
                    TxtConverter.Convert(inputFile, formats, outputFolder);
                    break;
            }
        }
    }
}
