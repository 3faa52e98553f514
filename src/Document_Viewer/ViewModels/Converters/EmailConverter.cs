/*
 * Converts an EML or MSG e-mail into text, HTML, PDF or EML files named after the input in
 * outputFolder. Convert lowercases the input extension once and calls ConvertSingle per format;
 * ConvertSingle loads the message with the matching Aspose.Email type and passes the subject,
 * sender and bodies to HandleMail, which writes the file or delegates PDF to ExportPdf. Each level
 * catches its own exceptions and shows them in a message box, so one bad format does not stop the
 * rest.
 */
using ApplicationConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Aspose.Email;
using Aspose.Email.Mapi;

namespace Document_Viewer.ViewModels.Converters
{
    public static class EmailConverter
    {
        public static void Convert(string emailPath, IEnumerable<string> targetFormats, string outputFolder)
        {
            if (!File.Exists(emailPath))
                throw new FileNotFoundException("Email not found: " + emailPath);

            Directory.CreateDirectory(outputFolder);

            // Lowercased here so ".EML" and ".Msg" match the comparisons in ConvertSingle.
            string inputExt = Path.GetExtension(emailPath).ToLower();

            foreach (var format in targetFormats)
            {
                try
                {
                    ConvertSingle(emailPath, inputExt, format, outputFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error converting " + format + ": " + ex.Message);
                }
            }
        }

        private static void ConvertSingle(string emailPath, string extension, string format, string outputFolder)
        {
           
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(emailPath);
 
               if (extension == ".eml")
                {
                    var msg = MailMessage.Load(emailPath);
                    // From is null-checked, so a message without a sender yields an empty From
                    // value instead of an exception.
                    HandleMail(msg.Subject, msg.From?.ToString(), msg.Body, msg.HtmlBody,
                        format, outputFolder, fileName);
                }
                else if (extension == ".msg")
                {
                        var msg = MapiMessage.Load(emailPath);
                        // BodyHtml is empty when the message has no formatted body; HandleMail then
                        // falls back to the plain body.
                        HandleMail(msg.Subject, msg.SenderEmailAddress, msg.Body, msg.BodyHtml,
                            format, outputFolder, fileName);
                    
                }
                else
                {
                    // Any other extension is rejected and reported by the catch below.
                    throw new NotSupportedException("Only EML and MSG supported.");
                }
            }
            catch (Exception ex)
            {
               MessageBox.Show("Some wrong " + ex);
            }
        }

        private static void HandleMail(string subject, string from, string body, string htmlBody,
            string format, string outputFolder, string fileName)
        {
            try
            {
              
                // ToUpperInvariant makes format matching independent of the current culture.
                switch (format.ToUpperInvariant())
                {
                    case "TXT":
                        // The text file holds a Subject line, a From line, a blank line and then
                        // the body.
                        File.WriteAllText(Path.Combine(outputFolder, fileName + ".txt"),
                            $"Subject: {subject}\nFrom: {from}\n\n{body}");
                        break;

                    case "HTML":
                        // HtmlBody is preferred; when it is null or empty the plain body is
                        // written instead.
                        File.WriteAllText(Path.Combine(outputFolder, fileName + ".html"),
                            !string.IsNullOrEmpty(htmlBody) ? htmlBody : body);
                        break;

                    case "PDF":
                        ExportPdf(subject, from, body, outputFolder, fileName);
                        break;

                    case "EML":
                        // A new message carries the subject, sender and both bodies into the file.
                        new MailMessage { Subject = subject, From = from, Body = body, HtmlBody = htmlBody }
                            .Save(Path.Combine(outputFolder, fileName + ".eml"), SaveOptions.DefaultEml);
                        break;

                    default:
                        throw new NotSupportedException("Format " + format + " not supported");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Some wrong " + ex);
            }
        }

        private static void ExportPdf(string subject, string from, string body,
            string outputFolder, string fileName)
        {
            try
            {
                // The PDF has one page holding a single text fragment with the subject, sender and
                // body.
                Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document();
                Aspose.Pdf.Page page = pdfDoc.Pages.Add();

                string content = $"Subject: {subject}\n\nFrom: {from}\n\n{body}";
                page.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(content));

                pdfDoc.Save(Path.Combine(outputFolder, fileName + ".pdf"));
               
            }
            catch (Exception ex)
            {
                // The dialog title is the tool name from the application config.
                MessageBox.Show(ex.Message, ApplicationConfig.GetObject.GetToolObject().GetToolName(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
