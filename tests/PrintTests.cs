namespace LanviLor.Forms2023.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using FireFormInterfaces;
    using UglyToad.PdfPig;
    using UglyToad.PdfPig.Core;
    using Xunit;

    /// <summary>
    /// Prints through a layout's Print to the stand-in printer set up by stubs/printer.sh, and
    /// reads back what cups-pdf wrote to its output folder.
    /// </summary>
    public class PrintTests
    {
        private const string Layout = "5111_LMB-1099MISC-2023_Output.pdf";

        private static readonly string Output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        /// <summary>
        /// Prints and waits for cups-pdf to write one PDF a page; gives their paths in job order.
        /// </summary>
        private static List<string> PrintAndCollect(List<object> forms, PrintParameters parameters, int pages)
        {
            Directory.CreateDirectory(Output);
            var before = Directory.GetFiles(Output).ToHashSet();
            PrintToPDFTests.Layout(Layout).Print(forms, parameters);

            var deadline = DateTime.Now.AddSeconds(90);
            while (true)
            {
                var printed = Directory.GetFiles(Output).Where(f => !before.Contains(f))
                    .OrderBy(f => int.Parse(Regex.Match(f, @"job_(\d+)").Groups[1].Value)).ToList();
                try
                {
                    // A file that cups-pdf is still writing does not open yet.
                    if (printed.Count == pages && printed.All(f => PdfDocument.Open(File.ReadAllBytes(f)).NumberOfPages == 1))
                    {
                        return printed;
                    }
                }
                catch (Exception) when (DateTime.Now < deadline)
                {
                }
                Assert.True(DateTime.Now < deadline, $"cups-pdf wrote {printed.Count} of {pages} pages");
                Thread.Sleep(500);
            }
        }

        private static PdfRectangle Alice(Stream pdf)
        {
            using (var document = PdfDocument.Open(pdf))
            {
                return document.GetPage(1).GetWords().Single(w => w.Text == "Alice").BoundingBox;
            }
        }

        /// <summary>
        /// Three forms on a two-slot layout reach the printer as two pages with their values.
        /// </summary>
        [Fact]
        public void PrintsEveryPageWithItsForms()
        {
            var pages = PrintAndCollect(PrintToPDFTests.ThreeForms(), new PrintParameters(), 2)
                .Select(f => PrintToPDFTests.Pages(File.OpenRead(f)).Single()).ToList();

            Assert.Equal(new[] { ("Alice", 1), ("Bob", 2) }, pages[0].Where(w => w.Word is "Alice" or "Bob" or "Carol"));
            Assert.Equal(new[] { ("Carol", 1) }, pages[1].Where(w => w.Word is "Alice" or "Bob" or "Carol"));
            Assert.Contains(("303.75", 1), pages[1]);
        }

        /// <summary>
        /// PrePrintedOffset moves the printed values right and up by its x and y, in points.
        /// </summary>
        [Fact]
        public void MovesThePrintByThePrePrintedOffset()
        {
            var forms = PrintToPDFTests.ThreeForms().Take(1).ToList();
            var expected = Alice(PrintToPDFTests.Layout(Layout).PrintToPDF(forms, new PrintParameters()));

            var parameters = new PrintParameters { PrePrintedOffset = new PointF(36, -72) };
            var moved = Alice(File.OpenRead(PrintAndCollect(forms, parameters, 1).Single()));

            Assert.Equal(expected.Left + 36, moved.Left, 0.5);
            Assert.Equal(expected.Bottom - 72, moved.Bottom, 0.5);
        }

        /// <summary>
        /// When lp fails, here for a destination that does not exist, Print throws.
        /// </summary>
        [Fact]
        public void ThrowsWhenLpFails()
        {
            Environment.SetEnvironmentVariable("PRINTER", "NoSuchPrinter");
            try
            {
                var error = Assert.Throws<InvalidOperationException>(() => PrintToPDFTests.Layout(Layout).Print(PrintToPDFTests.ThreeForms(), new PrintParameters()));
                Assert.StartsWith("lp failed", error.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRINTER", null);
            }
        }
    }
}
