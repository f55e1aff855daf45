namespace LanviLor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using iTextSharp.text.pdf;
    using Document = iTextSharp.text.Document;

    /// <summary>
    /// Sends PDF files to the default printer, moved and stretched to fit preprinted paper.
    /// </summary>
    public class Render
    {
        private readonly List<string> files;
        private readonly PointF offset;
        private readonly SizeF sizeOffset;

        /// <summary>
        /// Initializes a new instance of the <see cref="Render"/> class.
        /// </summary>
        /// <param name="files">The PDF files to print, in order.</param>
        /// <param name="offset">How far each page is moved, in PDF points (x right, y up).</param>
        /// <param name="sizeOffset">How much each page's drawing grows, in PDF points.</param>
        public Render(List<string> files, PointF offset, SizeF sizeOffset)
        {
            this.files = files;
            this.offset = offset;
            this.sizeOffset = sizeOffset;
        }

        /// <summary>
        /// Prints each file with CUPS's lp and deletes the files it printed.
        /// </summary>
        /// <exception cref="InvalidOperationException">lp failed.</exception>
        public void PrintPdf()
        {
            foreach (var file in files)
            {
                var moved = Path.GetTempFileName();
                Move(file, moved);
                Lp(moved);
                File.Delete(moved);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Writes a copy of the file whose pages are moved by offset and stretched by sizeOffset.
        /// </summary>
        private void Move(string source, string target)
        {
            var reader = new PdfReader(source);
            var size = reader.GetPageSizeWithRotation(1);
            using (var output = new FileStream(target, FileMode.Create))
            {
                var document = new Document(size);
                var writer = PdfWriter.GetInstance(document, output);
                document.Open();
                for (var i = 1; i <= reader.NumberOfPages; i++)
                {
                    document.NewPage();
                    var page = writer.GetImportedPage(reader, i);
                    var scaleX = (page.Width + sizeOffset.Width) / page.Width;
                    var scaleY = (page.Height + sizeOffset.Height) / page.Height;
                    writer.DirectContent.AddTemplate(page, scaleX, 0, 0, scaleY, offset.X, offset.Y);
                }
                document.Close();
            }
            reader.Close();
        }

        /// <summary>
        /// Hands the file to the default printer and throws when lp fails.
        /// </summary>
        private static void Lp(string file)
        {
            var start = new ProcessStartInfo("lp", new[] { file })
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var lp = Process.Start(start))
            {
                lp.StandardOutput.ReadToEnd();
                var error = lp.StandardError.ReadToEnd();
                lp.WaitForExit();
                if (lp.ExitCode != 0) throw new InvalidOperationException("lp failed: " + error.Trim());
            }
        }
    }
}
