namespace LanviLor.Forms2023.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using FireFormData.Forms2023;
    using FireFormInterfaces;
    using UglyToad.PdfPig;
    using Xunit;

    /// <summary>
    /// Exports forms through the layouts as a host does and reads the PDF back.
    /// </summary>
    public class PrintToPDFTests
    {
        /// <summary>
        /// Every layout's file name and its slots per page.
        /// </summary>
        public static TheoryData<string, int> Layouts => new TheoryData<string, int>
        {
            { "5110_LMA-1099MISC-2023_CopyA_Output.pdf", 2 },
            { "1099-MISC-Copy1-OUPUT_2023.pdf", 2 },
            { "5110_LMA-1099MISC-2022_CopyA_Output.pdf", 2 },
            { "1099-MISC-Copy1-FrVwing_2023.pdf", 1 },
            { "5112_LMC-1099-MISC-FrVwing_2023.pdf", 1 },
            { "5112_LMC-1099MISC-2023-Backer-FrVwing.pdf", 1 },
            { "5111_LMB-1099MISC-2023_Output.pdf", 2 },
            { "5111_LMB-1099MISC-2022_Output.pdf", 2 },
        };

        /// <summary>
        /// The layouts with two slots a page.
        /// </summary>
        public static TheoryData<string> TwoSlotLayouts => new TheoryData<string>(Layouts.Where(row => (int)row[1] == 2).Select(row => (string)row[0]));

        /// <summary>
        /// Finds the layout a host would find by its attributes.
        /// </summary>
        public static IPrint Layout(string fileName)
        {
            var type = typeof(Generate).Assembly.GetTypes().Single(t =>
                t.GetCustomAttribute<PrintAttribute>()?.FileName == fileName
                && t.GetCustomAttribute<FormTypeAttribute>().FormType == "1099-MISC"
                && t.GetCustomAttribute<FormYearAttribute>().FormYear == 2023);
            return (IPrint)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Three forms: Alice, Bob and Carol, with rents of 101.25, 202.50 and 303.75.
        /// </summary>
        public static List<object> ThreeForms()
        {
            return new[] { "Alice", "Bob", "Carol" }
                .Select((name, i) => (object)new _1099_MISC { RecipientName = name, Box1Rents = 101.25m * (i + 1), Box13FATCA = true })
                .ToList();
        }

        /// <summary>
        /// Each page's words, with the slot they stand in: 1 on the upper half, 2 on the lower.
        /// </summary>
        public static List<List<(string Word, int Slot)>> Pages(System.IO.Stream pdf)
        {
            using (var document = PdfDocument.Open(pdf))
            {
                return document.GetPages()
                    .Select(page => page.GetWords().Select(w => (w.Text, w.BoundingBox.Bottom > page.Height / 2 ? 1 : 2)).ToList())
                    .ToList();
            }
        }

        /// <summary>
        /// Each page's letters in the order they are drawn, which keeps slanted text whole.
        /// </summary>
        public static List<string> Letters(System.IO.Stream pdf)
        {
            using (var document = PdfDocument.Open(pdf))
            {
                return document.GetPages().Select(page => string.Concat(page.Letters.Select(l => l.Value))).ToList();
            }
        }

        private static string Text(List<(string Word, int Slot)> page)
        {
            return string.Join(" ", page.Select(w => w.Word));
        }

        /// <summary>
        /// A two-slot layout packs forms 1 and 2 on a page and form 3 alone in slot 1; a one-slot
        /// layout gives each form its own page.
        /// </summary>
        [Theory]
        [MemberData(nameof(Layouts))]
        public void ExportsEachFormOnItsPageAndSlot(string fileName, int slots)
        {
            var pages = Pages(Layout(fileName).PrintToPDF(ThreeForms(), new PrintParameters()));

            var expected = slots == 2
                ? new[] { new[] { ("Alice", 1), ("Bob", 2) }, new[] { ("Carol", 1) } }
                : new[] { new[] { ("Alice", 1) }, new[] { ("Bob", 1) }, new[] { ("Carol", 1) } };
            Assert.Equal(expected.Length, pages.Count);
            for (var i = 0; i < pages.Count; i++)
            {
                Assert.Equal(expected[i], pages[i].Where(w => w.Word is "Alice" or "Bob" or "Carol").ToArray());
            }
            Assert.Contains("101.25", Text(pages[0]));
            Assert.Contains("303.75", Text(pages.Last()));
            Assert.Contains("layout " + fileName, Text(pages[0]));
        }

        /// <summary>
        /// Packed, a default entry goes with the slot its name ends in; under SingleRecipient each
        /// form fills every slot of its page and every default goes with it. Defaults follow the
        /// form's own fields, so they win.
        /// </summary>
        [Theory]
        [MemberData(nameof(TwoSlotLayouts))]
        public void PlacesDefaultsAndSingleRecipientsBySlot(string fileName)
        {
            var parameters = new PrintParameters
            {
                DefaultData = new List<FieldData>
                {
                    new FieldData { Name = "PayerName#1", Value = "Upper" },
                    new FieldData { Name = "PayerName#2", Value = "Lower" },
                },
            };
            var forms = ThreeForms();
            ((_1099_MISC)forms[0]).PayerName = "Own";

            var packed = Pages(Layout(fileName).PrintToPDF(forms, parameters));
            Assert.Equal(new[] { ("Upper", 1), ("Lower", 2) }, packed[0].Where(w => w.Word is "Upper" or "Lower" or "Own"));
            Assert.Equal(new[] { ("Upper", 1) }, packed[1].Where(w => w.Word is "Upper" or "Lower"));

            parameters.FormKind = PrintParameters.FormKindEnum.SingleRecipient;
            var single = Pages(Layout(fileName).PrintToPDF(forms, parameters));
            Assert.Equal(3, single.Count);
            Assert.All(single, page => Assert.Equal(new[] { ("Upper", 1), ("Lower", 2) }, page.Where(w => w.Word is "Upper" or "Lower")));
            Assert.Equal(new[] { ("Bob", 1), ("Bob", 2) }, single[1].Where(w => w.Word is "Alice" or "Bob" or "Carol"));
        }

        /// <summary>
        /// IsDraft marks every page DRAFT; Preprinted drops the template's printed text and keeps
        /// the values.
        /// </summary>
        [Theory]
        [MemberData(nameof(Layouts))]
        public void MarksDraftAndLeavesPreprintedTextOut(string fileName, int slots)
        {
            var draft = Letters(Layout(fileName).PrintToPDF(ThreeForms(), new PrintParameters { IsDraft = true }));
            Assert.All(draft, page => Assert.Contains("DRAFT", page));
            Assert.DoesNotContain("DRAFT", Letters(Layout(fileName).PrintToPDF(ThreeForms(), new PrintParameters()))[0]);

            var preprinted = Pages(Layout(fileName).PrintToPDF(ThreeForms(), new PrintParameters { PrintType = PrintParameters.PrintTypeEnum.Preprinted }));
            Assert.Equal(slots == 2 ? 2 : 3, preprinted.Count);
            Assert.Equal(new[] { "101.25", "Alice", "X" }, preprinted[0].Where(w => w.Slot == 1).Select(w => w.Word).Order());
        }

        /// <summary>
        /// Objects that are not 1099-MISC forms are left out, and a list without one throws.
        /// </summary>
        [Theory]
        [MemberData(nameof(Layouts))]
        public void LeavesOtherObjectsOutAndThrowsWithoutForms(string fileName, int slots)
        {
            var layout = Layout(fileName);
            var error = Assert.Throws<Exception>(() => layout.PrintToPDF(new List<object> { "Alice", 42 }, new PrintParameters()));
            Assert.Equal("No printable forms found", error.Message);

            var forms = ThreeForms();
            forms.Insert(1, "Dave");
            forms.Add(7m);
            var pages = Pages(layout.PrintToPDF(forms, new PrintParameters()));
            Assert.Equal(slots == 2 ? 2 : 3, pages.Count);
            Assert.DoesNotContain(pages, page => Text(page).Contains("Dave"));
        }
    }
}
