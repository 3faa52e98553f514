/*
 * Converts one CSV file into each requested spreadsheet, document or data format, writing
 * outputFolder/<name>.<ext> for each format. Convert checks the input, creates the folder and
 * calls ConvertSingle once per format; ConvertSingle loads the workbook with a comma separator and
 * picks a save format, and ExportJson handles JSON. Errors in ConvertSingle and ExportJson are
 * shown in a Windows Forms message box, and the loop moves on to the next format.
 */
using ApplicationConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using Aspose.Cells;

namespace Document_Viewer.ViewModels.Converters
{
    public static class CsvConverter
    {
        public static void Convert(string csvPath, IEnumerable<string> targetFormats, string outputFolder)
        {
            // Only a missing input file reaches the caller as an exception; per-format failures
            // never stop the loop.
            if (!File.Exists(csvPath))
                throw new FileNotFoundException("CSV file not found: " + csvPath);

            // CreateDirectory does nothing when the folder already exists, so repeated runs can
            // reuse it.
            Directory.CreateDirectory(outputFolder);

            foreach (var format in targetFormats)
            {
                try
                {
                    ConvertSingle(csvPath, format, outputFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Failed to convert {Path.GetFileName(csvPath)} to {format}: {ex.Message}");
                }
            }
        }

        private static void ConvertSingle(string csvPath, string format, string outputFolder)
        {
          
            TxtLoadOptions loadOptions = new TxtLoadOptions { Separator = ',' };

            try
            {
                // The workbook is reloaded for every format, so each save starts from the
                // unmodified CSV.
                Workbook workbook = new Workbook(csvPath, loadOptions);

                string outputFile = Path.GetFileNameWithoutExtension(csvPath);

                // Matching ignores case, so "xlsx" and "Xlsx" both reach the XLSX case; for
                // example data.csv with "pdf" becomes outputFolder/data.pdf.
                switch (format.ToUpper())
                {
                    case "XLSX":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".xlsx"), SaveFormat.Xlsx);
                        break;
                    case "XLS":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".xls"), SaveFormat.Excel97To2003);
                        break;
                    case "PDF":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".pdf"), SaveFormat.Pdf);
                        break;
                    case "HTML":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".html"), SaveFormat.Html);
                        break;
                    case "TXT":
                        // TXT output is tab-delimited, so comma-separated columns become
                        // tab-separated.
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".txt"), SaveFormat.TabDelimited);
                        break;
                    case "ODS":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".ods"), SaveFormat.Ods);
                        break;
                    case "XML":
                        // XML output uses the SpreadsheetML format.
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".xml"), SaveFormat.SpreadsheetML);
                        break;
                    case "XPS":
                        workbook.Save(Path.Combine(outputFolder, outputFile + ".xps"), SaveFormat.Xps);
                        break;
                    case "JSON":
                        ExportJson(workbook, outputFolder, outputFile);
                        break;
                    default:
                        // Thrown inside the try, so an unsupported format is reported by the
                        // message box below rather than to Convert.
                        throw new NotSupportedException($"CSV to {format} conversion is not supported.");
                }
            }
            catch (Exception ex)
            {

               string message = "Something wrong " + ex;
               System.Windows.Forms.MessageBox.Show(message);

            }
        }

        private static void ExportJson(Workbook workbook, string outputFolder, string fileName)
        {
           
            try
            {

                // A workbook with no worksheets gets no JSON file; the error goes to the message
                // box.
                if (workbook.Worksheets.Count == 0)
                    throw new Exception("No worksheet found in CSV file.");



                JsonSaveOptions jsonSaveOptions = new JsonSaveOptions();
                workbook.Save(Path.Combine(outputFolder, fileName + ".json"), jsonSaveOptions);
            }
            catch (Exception ex)
            {

                string message = "Something wrong " + ex;
                System.Windows.Forms.MessageBox.Show(message);

            }
        }
    }
}
