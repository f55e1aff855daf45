namespace LanviLor
{
    using System.Collections.Generic;
    using System.IO;
    using FireFormInterfaces;
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    /// <summary>
    /// Fills a one-page PDF template once per page and writes the pages out.
    /// </summary>
    public class Generate
    {
        private readonly byte[] template;
        private readonly bool isDraft;
        private readonly bool preprinted;
        private readonly List<byte[]> pages = new List<byte[]>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Generate"/> class.
        /// </summary>
        /// <param name="template">The template, a PDF whose first page holds the fields.</param>
        /// <param name="isDraft">if set to <c>true</c> every page is marked DRAFT.</param>
        /// <param name="preprinted">if set to <c>true</c> only the values print, for paper that already carries the form.</param>
        public Generate(Stream template, bool isDraft, bool preprinted)
        {
            var buffer = new MemoryStream();
            template.CopyTo(buffer);
            this.template = buffer.ToArray();
            this.isDraft = isDraft;
            this.preprinted = preprinted;
        }

        /// <summary>
        /// Adds a page: the template's page with the named fields set and flattened. A later
        /// entry of a name wins over an earlier one.
        /// </summary>
        /// <param name="data">The fields of the page.</param>
        public void ApplyDataToPage(List<FieldData> data)
        {
            var reader = new PdfReader(template);
            if (preprinted) reader.SetPageContent(1, new byte[0]);

            var output = new MemoryStream();
            var stamper = new PdfStamper(reader, output);
            foreach (var field in data) stamper.AcroFields.SetField(field.Name, field.Value);
            stamper.FormFlattening = true;

            if (isDraft)
            {
                var size = reader.GetPageSize(1);
                var over = stamper.GetOverContent(1);
                over.BeginText();
                over.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false), 96);
                over.SetColorFill(BaseColor.LightGray);
                over.ShowTextAligned(Element.ALIGN_CENTER, "DRAFT", size.Width / 2, size.Height / 2, 45);
                over.EndText();
            }

            stamper.Close();
            reader.Close();
            pages.Add(output.ToArray());
        }

        /// <summary>
        /// Writes all pages in order as one PDF.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string fileName)
        {
            using (var file = new FileStream(fileName, FileMode.Create))
            {
                var document = new Document();
                var copy = new PdfCopy(document, file);
                document.Open();
                foreach (var page in pages)
                {
                    var reader = new PdfReader(page);
                    // A flattened page keeps an empty form, which PdfCopy would point to and not write.
                    reader.Catalog.Remove(PdfName.Acroform);
                    copy.AddPage(copy.GetImportedPage(reader, 1));
                    reader.Close();
                }
                document.Close();
            }
        }

        /// <summary>
        /// Writes each page to its own temporary PDF.
        /// </summary>
        /// <returns>the paths of the files, in page order</returns>
        public List<string> SaveToFiles()
        {
            var files = new List<string>();
            foreach (var page in pages)
            {
                var fileName = Path.GetTempFileName();
                File.WriteAllBytes(fileName, page);
                files.Add(fileName);
            }
            return files;
        }
    }
}
