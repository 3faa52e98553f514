/*
 * Runs the converters as the main window does, on files the tests write, and reads the outputs.
 * The stand-ins hand the work to LibreOffice, Ghostscript and Poppler, which must be installed.
 */
using Document_Viewer.ViewModels.Converters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Xunit;

// Mono's test host can crash when test classes load assemblies on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DocumentOprations.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own empty folder from the
    /// constructor, and Dispose removes that folder afterwards.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance's folder name is
        /// unique and test runs never share or overwrite outputs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "converter-tests-" + Guid.NewGuid().ToString("N"));

        public ConverterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive flag also deletes the Converted subfolder and everything the
            // converters wrote; without it, Delete throws on a non-empty directory.
            Directory.Delete(folder, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Expected outputs are looked up in the Converted subfolder, which matches the output path
        /// most tests pass to the converters.
        /// </summary>
        private string Output(string name) => Path.Combine(folder, "Converted", name);

        /// <summary>
        /// This reads one entry of a zip-based output (docx, odt, xlsx) as text. GetEntry returns
        /// null for a missing entry, so the test then fails with a NullReferenceException rather
        /// than a false pass.
        /// </summary>
        private string ZipEntry(string name, string entry)
        {
            using (ZipArchive zip = ZipFile.OpenRead(Output(name)))
            using (var reader = new StreamReader(zip.GetEntry(entry).Open()))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// The "-" argument makes pdftotext write the extracted text to standard output, and the
        /// quotes keep paths with spaces as a single argument.
        /// </summary>
        private string PdfText(string name)
        {
            var startInfo = new ProcessStartInfo("pdftotext", $"\"{Output(name)}\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(startInfo))
                return process.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Console.Out is process-wide, so swapping it captures whatever the converters print. This
        /// works because test parallelization is disabled. The finally block restores the writer
        /// even if the action throws, so later output isn't lost into a discarded StringWriter.
        /// </summary>
        private static string ConsoleOutput(Action action)
        {
            TextWriter original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        [Fact]
        public void TxtConvertsToEachFormatAndReportsAnUnknownOne()
        {
            string input = Write("notes.txt", "Quarterly notes\nSecond line");

            // The formats are given in mixed case, and WAV is unsupported. XPS comes after WAV and
            // is still asserted below, so an unknown format must be reported and skipped without
            // stopping the rest.
            string console = ConsoleOutput(() => TxtConverter.Convert(input, new[] { "pdf", "DOCX", "WAV", "Html", "ODT", "RTF", "XPS" }, Path.Combine(folder, "Converted")));

            Assert.Contains("Failed to convert notes.txt to WAV", console);

            Assert.Contains("Quarterly notes", PdfText("notes.pdf"));
            Assert.Contains("Second line", ZipEntry("notes.docx", "word/document.xml"));
            Assert.Contains("Quarterly notes", File.ReadAllText(Output("notes.html")));
            Assert.Contains("Second line", ZipEntry("notes.odt", "content.xml"));
            Assert.Contains("Quarterly notes", File.ReadAllText(Output("notes.rtf")));
            // Only a non-empty file is checked for XPS, not its content.
            Assert.True(new FileInfo(Output("notes.xps")).Length > 0);
            Assert.False(File.Exists(Output("notes.wav")));
        }

        [Fact]
        public void RtfConvertsToTextMhtmlAndXpsAndReportsAnUnknownFormat()
        {
            // A minimal RTF document with a one-font table and two paragraphs ended by \par.
            string input = Write("letter.rtf", @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Dear reader,\par Sincerely\par}");

            string console = ConsoleOutput(() => RtfConverter.Convert(input, new[] { "TXT", "WAV", "MHTML", "XPS" }, Path.Combine(folder, "Converted")));

            Assert.Contains("Failed to convert letter.rtf to WAV", console);

            Assert.Contains("Sincerely", File.ReadAllText(Output("letter.txt")));
            string mhtml = File.ReadAllText(Output("letter.mhtml"));
            Assert.Contains("Content-Type: text/html", mhtml);
            Assert.Contains("Sincerely", mhtml);
            // An XPS file is a zip package, and its rendered pages are stored as entries ending in
            // .fpage.
            using (ZipArchive xps = ZipFile.OpenRead(Output("letter.xps")))
                Assert.Contains(xps.Entries, entry => entry.FullName.EndsWith(".fpage"));
        }

        [Fact]
        public void OdtMadeFromTextConvertsToTextAndDocx()
        {
            string text = Write("report.txt", "Report body");
            // The ODT input is written to the test folder root, not to Converted, so the
            // report.txt produced below does not overwrite the source text file.
            TxtConverter.Convert(text, new[] { "ODT" }, folder);

            // BOGUS comes first, so the assertions show that an unknown format does not stop the
            // TXT and DOCX conversions that follow it.
            OdtConverter.Convert(Path.Combine(folder, "report.odt"), new List<string> { "BOGUS", "TXT", "DOCX" }, Path.Combine(folder, "Converted"));

            Assert.Contains("Report body", File.ReadAllText(Output("report.txt")));
            Assert.Contains("Report body", ZipEntry("report.docx", "word/document.xml"));
        }

        [Fact]
        public void CsvConvertsToSpreadsheetTextXmlAndJson()
        {
            // The quoted field checks CSV quoting: "Paris, France" must stay one field even though
            // it contains a comma.
            string input = Write("people.csv", "Name,City\nAlice,\"Paris, France\"\nBob,Berlin\n");

            CsvConverter.Convert(input, new[] { "XLSX", "TXT", "XML", "JSON" }, Path.Combine(folder, "Converted"));

            Assert.Contains("sharedStrings.xml", ZipEntry("people.xlsx", "[Content_Types].xml"));
            // Removing \r, trimming trailing newlines and splitting on \n makes the check
            // independent of line endings. Each row must come out tab-separated, with the quotes
            // gone.
            Assert.Equal(new[] { "Name\tCity", "Alice\tParis, France", "Bob\tBerlin" },
                File.ReadAllText(Output("people.txt")).Replace("\r", "").TrimEnd('\n').Split('\n'));
            string xml = File.ReadAllText(Output("people.xml"));
            // This is the namespace of the Office XML spreadsheet format.
            Assert.Contains("urn:schemas-microsoft-com:office:spreadsheet", xml);
            Assert.Contains("Paris, France", xml);
            string json = File.ReadAllText(Output("people.json"));
            // Each JSON object is keyed by the header row, and the exact spacing around the colon
            // is part of what is checked.
            Assert.Contains("\"City\": \"Paris, France\"", json);
            Assert.Contains("\"Name\": \"Bob\"", json);
        }

        [Fact]
        public void MissingInputThrows()
        {
            // No file is created, and each converter gets the path with its own extension.
            string missing = Path.Combine(folder, "missing");
            string output = Path.Combine(folder, "Converted");
            var formats = new List<string> { "PDF" };

            Assert.Throws<FileNotFoundException>(() => CsvConverter.Convert(missing + ".csv", formats, output));
            Assert.Throws<FileNotFoundException>(() => EmailConverter.Convert(missing + ".eml", formats, output));
            Assert.Throws<FileNotFoundException>(() => OdtConverter.Convert(missing + ".odt", formats, output));
            Assert.Throws<FileNotFoundException>(() => RtfConverter.Convert(missing + ".rtf", formats, output));
            Assert.Throws<FileNotFoundException>(() => TxtConverter.Convert(missing + ".txt", formats, output));
            // All five converters must throw before creating the output folder.
            Assert.False(Directory.Exists(output));
        }
    }
}
