namespace LanviLor.Forms2023
{
    using FireFormData;
    using FireFormInterfaces;
    using FireFormInterfaces.Forms2023;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Represents the printed 1099 MISC for 2023 year
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023)]
    [Print("5110_LMA-1099MISC-2023_CopyA_Output.pdf")]
    public class Print_5110_LMA_1099MISC_2023_CopyA_Output : IPrint
    {
        /// <summary>
        /// Manifest resource name of the embedded template for this layout.
        /// </summary>
        public const string RESOURCE_NAME = "b553dbfc-63dd-4856-b664-130ba4e6873a";
        /// <summary>
        /// Form slots per template page. Field names containing "#" are suffixed from 1 up to this
        /// value.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        /// <summary>
        /// Extracts the operable items.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>list of I_1099_MISC</returns>
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            // Keeps items whose runtime type implements I_1099_MISC, in input order. Anything else
            // is dropped without error.
            var type = typeof(I_1099_MISC);
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        /// <summary>
        /// Prints to PDF.
        /// </summary>
        /// <param name="forms">The forms.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>memory stream of the generated pdf for a form</returns>
        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var filtered = ExtractOperableItems(forms);

            // An empty selection raises here rather than yielding a document with no pages.
            if (filtered.Count == 0) throw new System.Exception("No printable forms found");

            var formsFieldData = new List<List<FieldData>>();

            foreach (var item in filtered)
            {
                // Only instances of FireFormData.Forms2023._1099_MISC come through this cast as
                // non-null. Every selected item must be that class for ToFieldData to be reached.
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }

            // The SingleRecipient kind selects one recipient per page. Any other kind packs recipients
            // FORMS_PER_PAGE to a page.
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when no embedded resource has this name.
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);

            // The last argument is true only when the print type is Preprinted.
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);

            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);

            //scale file save and generation
            var tempFileName = System.IO.Path.GetTempFileName();
            // GetTempFileName has already created an empty file at this path. Save writes the
            // finished document into it.
            gen.Save(tempFileName);

            // scaled files read for memory stream
            var memoryStream = new MemoryStream(File.ReadAllBytes(tempFileName));
            memoryStream.Position = 0;
            // The bytes are already in memory, so the temp file is removed before returning. The
            // caller owns the returned stream.
            File.Delete(tempFileName);

            return memoryStream;
        }

        /// <summary>
        /// Prints the specified forms.
        /// </summary>
        /// <param name="forms">The forms.</param>
        /// <param name="parameters">The parameters.</param>
        public void Print(List<object> forms, PrintParameters parameters)
        {
            // filter item types
            var filtered = ExtractOperableItems(forms);

            // Same empty check as PrintToPDF, so nothing reaches the printer when no form
            // qualifies.
            if (filtered.Count == 0) throw new System.Exception("No printable forms found");

            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                // As in PrintToPDF, items must be FireFormData.Forms2023._1099_MISC for ToFieldData
                // to be reached.
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }

            // The page layout is identical to PrintToPDF. Only the output path differs.
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);

            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);

            //scale file save and generation 
            List<System.String> pdfFiles = gen.SaveToFiles();

            // Prints the saved files, shifted by the preprinted-paper position and size offsets
            // from parameters.
            Render render = new Render(pdfFiles, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }

        /// <summary>
        /// Fills the forms data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="numberOfFormsPerPage">The number of forms per page.</param>
        /// <param name="sameRecipientPerPage">if set to <c>true</c> [same recipient per page].</param>
        /// <param name="defaultData">The default data.</param>
        /// <returns> returns list of fieldData list</returns>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            // Builds one field list per output page. For the SingleRecipient kind, each recipient gets its
            // own page with its form repeated in every slot. Otherwise, recipients fill the slots
            // in order, numberOfFormsPerPage to a page.
            var output = new List<List<FieldData>>();

            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var row = new List<FieldData>();
                    // Slots are numbered from 1. With 2 per page, a field named X# appears on the
                    // same page as X#1 and X#2.
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var part in item)
                        {
                            // Name is reassigned below, so it is set on the Clone result rather
                            // than on the entry from data, which every slot reuses.
                            var copy = part.Clone();

                            if (copy.Name.Contains("#")) // number field as index
                            {
                                copy.Name = copy.Name + i; // append the form number to the end of the field name
                            }
                            row.Add(copy);
                        }

                        // The whole default list is added once per slot, with no renaming. With 2
                        // slots, each default entry appears twice in the page list.
                        if (defaultData.Count > 0) row.AddRange(defaultData);
                    }
                    output.Add(row);
                }
            }
            else
            {
                // formNo is the 1-based slot on the current page. It drives both the "#" suffix
                // and which default entries are added.
                var formNo = 1;
                var row = new List<FieldData>();
                foreach (var item in data)
                {
                    foreach (var part in item)
                    {
                        var copy = part.Clone();

                        if (copy.Name.Contains("#")) // number field as index
                        {
                            copy.Name = copy.Name + formNo; // append the form number to the end of the field name
                        }
                        row.Add(copy);
                    }

                    if (defaultData.Count > 0)
                    {
                        // Only default entries whose name ends in the current slot number are
                        // added, so slot-specific defaults go with the form in that slot. With one
                        // form per page, only names ending in 1 can match.
                        var sameForm = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        row.AddRange(sameForm);
                    }

                    // The page is full, so it is flushed. formNo is set to 0 because the increment
                    // below brings it back to 1. With 2 per page and 3 forms, the slots run 1, 2,
                    // then 1 on the next page.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        output.Add(row);
                        formNo = 0;
                        row = new List<FieldData>();
                    }

                    formNo++;
                }

                // Emits the last partly filled page. For example, 3 forms at 2 per page give a
                // second page holding only slot 1. When the count divides evenly, the row was just
                // reset to empty and nothing is added.
                if (row.Count > 0) output.Add(row);
            }


            return output;
        }
    }


    /// <summary>
    /// Represents the printed 1099 MISC for 2023 year for other form version
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023)]
    [Print("1099-MISC-Copy1-OUPUT_2023.pdf")]
    public class Print_1099_MISC_Copy1_OUPUT_2023 : IPrint
    {
        /// <summary>
        /// Manifest resource name of the embedded template for this layout.
        /// </summary>
        public const string RESOURCE_NAME = "30532e80-91f6-4ac4-869a-d32e48273a4e";
        /// <summary>
        /// Two slots per page, so "#" fields get suffixes 1 and 2.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        /// <summary>
        /// Extracts the operable items.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>list of I_1099_MISC</returns>
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            var type = typeof(I_1099_MISC);
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        /// <summary>
        /// Prints to PDF.
        /// </summary>
        /// <param name="forms">The forms.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>memory stream of the generated pdf for a form</returns>
        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var filtered = ExtractOperableItems(forms);

            if (filtered.Count == 0) throw new System.Exception("No printable forms found");

            var formsFieldData = new List<List<FieldData>>();

            foreach (var item in filtered)
            {
                // Items must be FireFormData.Forms2023._1099_MISC for ToFieldData to be reached.
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }

            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);

            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);

            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);

            //scale file save and generation
            var tempFileName = System.IO.Path.GetTempFileName();
            // GetTempFileName has already created the file. Save overwrites it with the document.
            gen.Save(tempFileName);

            // scaled files read for memory stream
            var memoryStream = new MemoryStream(File.ReadAllBytes(tempFileName));
            memoryStream.Position = 0;
            // The content is already copied into memory, so the temp file can be deleted before
            // returning.
            File.Delete(tempFileName);

            return memoryStream;
        }

        /// <summary>
        /// Prints the specified forms.
        /// </summary>
        /// <param name="forms">The forms.</param>
        /// <param name="parameters">The parameters.</param>
        public void Print(List<object> forms, PrintParameters parameters)
        {
            // filter item types
            var filtered = ExtractOperableItems(forms);

            if (filtered.Count == 0) throw new System.Exception("No printable forms found");

            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }

            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);

            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);

            //scale file save and generation 
            List<System.String> pdfFiles = gen.SaveToFiles();

            // Prints the saved files with the preprinted-paper offsets applied.
            Render render = new Render(pdfFiles, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }

        /// <summary>
        /// Fills the forms data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="numberOfFormsPerPage">The number of forms per page.</param>
        /// <param name="sameRecipientPerPage">if set to <c>true</c> [same recipient per page].</param>
        /// <param name="defaultData">The default data.</param>
        /// <returns> returns list of fieldData list</returns>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            // Same page building as in Print_5110_LMA_1099MISC_2023_CopyA_Output. The SingleRecipient kind
            // repeats one recipient in both slots. Otherwise, two recipients share a page and a
            // trailing odd one gets a page alone.
            var output = new List<List<FieldData>>();

            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var row = new List<FieldData>();
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var part in item)
                        {
                            var copy = part.Clone();

                            if (copy.Name.Contains("#")) // number field as index
                            {
                                copy.Name = copy.Name + i; // append the form number to the end of the field name
                            }
                            row.Add(copy);
                        }

                        if (defaultData.Count > 0) row.AddRange(defaultData);
                    }
                    output.Add(row);
                }
            }
            else
            {
                var formNo = 1;
                var row = new List<FieldData>();
                foreach (var item in data)
                {
                    foreach (var part in item)
                    {
                        var copy = part.Clone();

                        if (copy.Name.Contains("#")) // number field as index
                        {
                            copy.Name = copy.Name + formNo; // append the form number to the end of the field name
                        }
                        row.Add(copy);
                    }

                    if (defaultData.Count > 0)
                    {
                        // Only default entries ending in the current slot number, 1 or 2, go with
                        // the form in that slot.
                        var sameForm = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        row.AddRange(sameForm);
                    }

                    // formNo drops to 0 here so the increment below restarts it at 1 for the next
                    // page.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        output.Add(row);
                        formNo = 0;
                        row = new List<FieldData>();
                    }

                    formNo++;
                }

                if (row.Count > 0) output.Add(row);
            }


            return output;
        }
    }



    /// <summary>
    /// Represents the printed 1099 MISC for 2023 year
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023)]
    [Print("5110_LMA-1099MISC-2022_CopyA_Output.pdf")]
    public class Print_5110_LMA_1099MISC_2022_CopyA_Output : IPrint
    {
        /// <summary>
        /// Manifest resource name of the embedded template for this layout.
        /// </summary>
        public const string RESOURCE_NAME = "90f5f0e7-0d6a-460a-8de6-5326a05c3d2d";
        /// <summary>
        /// Two slots per page, so "#" fields get suffixes 1 and 2.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            var type = typeof(I_1099_MISC);
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }
        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var filtered = ExtractOperableItems(forms);
            if (filtered.Count == 0) throw new System.Exception("No printable forms found");
            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                // Items must be FireFormData.Forms2023._1099_MISC for ToFieldData to be reached.
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);
            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);
            //scale file save and generation
            var tempFileName = System.IO.Path.GetTempFileName();
            // GetTempFileName has already created the file. Save overwrites it with the document.
            gen.Save(tempFileName);
            // scaled files read for memory stream
            var memoryStream = new MemoryStream(File.ReadAllBytes(tempFileName));
            memoryStream.Position = 0;
            // The content is already in memory, so the temp file can be deleted before returning.
            File.Delete(tempFileName);
            return memoryStream;
        }
        public void Print(List<object> forms, PrintParameters parameters)
        {
            // filter item types
            var filtered = ExtractOperableItems(forms);
            if (filtered.Count == 0) throw new System.Exception("No printable forms found");
            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);
            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);
            //scale file save and generation 
            List<System.String> pdfFiles = gen.SaveToFiles();
            // Prints the saved files with the preprinted-paper offsets applied.
            Render render = new Render(pdfFiles, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }
        /// <summary>
        /// Builds one field list per page, with the same slot numbering and default-data rules as
        /// the other layouts in this file.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var output = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var row = new List<FieldData>();
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var part in item)
                        {
                            var copy = part.Clone();
                            if (copy.Name.Contains("#")) // number field as index
                            {
                                copy.Name = copy.Name + i; // append the form number to the end of the field name
                            }
                            row.Add(copy);
                        }
                        if (defaultData.Count > 0) row.AddRange(defaultData);
                    }
                    output.Add(row);
                }
            }
            else
            {
                var formNo = 1;
                var row = new List<FieldData>();
                foreach (var item in data)
                {
                    foreach (var part in item)
                    {
                        var copy = part.Clone();
                        if (copy.Name.Contains("#")) // number field as index
                        {
                            copy.Name = copy.Name + formNo; // append the form number to the end of the field name
                        }
                        row.Add(copy);
                    }
                    if (defaultData.Count > 0)
                    {
                        // Only default entries ending in the current slot number go with the form
                        // in that slot.
                        var sameForm = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        row.AddRange(sameForm);
                    }
                    // formNo drops to 0 here so the increment below restarts it at 1.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        output.Add(row);
                        formNo = 0;
                        row = new List<FieldData>();
                    }
                    formNo++;
                }
                // Adds the trailing page when an odd number of forms leaves slot 2 empty.
                if (row.Count > 0) output.Add(row);
            }
            return output;
        }
    }


    /// <summary>
    /// Represents the printed 1099 MISC for 2023 year for viewing
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023)]
    [Print("1099-MISC-Copy1-FrVwing_2023.pdf")]
    public class Print_1099_MISC_Copy1_FrVwing_2023 : IPrint
    {
        /// <summary>
        /// Manifest resource name of the embedded template for this layout.
        /// </summary>
        public const string RESOURCE_NAME = "5f540f5c-87b1-4bf0-9b20-1f09965144dd";
        /// <summary>
        /// One slot per page. Every form gets its own page, and "#" fields are always suffixed with
        /// 1.
        /// </summary>
        public const int FORMS_PER_PAGE = 1;
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            var type = typeof(I_1099_MISC);
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }
        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var filtered = ExtractOperableItems(forms);

            if (filtered.Count == 0) throw new System.Exception("No printable forms found");
            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                // Items must be FireFormData.Forms2023._1099_MISC for ToFieldData to be reached.
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);
            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);
            //scale file save and generation
            var tempFileName = System.IO.Path.GetTempFileName();
            // GetTempFileName has already created the file. Save overwrites it with the document.
            gen.Save(tempFileName);
            // scaled files read for memory stream
            var memoryStream = new MemoryStream(File.ReadAllBytes(tempFileName));
            memoryStream.Position = 0;
            // The content is already in memory, so the temp file can be deleted before returning.
            File.Delete(tempFileName);
            return memoryStream;
        }
        public void Print(List<object> forms, PrintParameters parameters)
        {
            // filter item types
            var filtered = ExtractOperableItems(forms);
            if (filtered.Count == 0) throw new System.Exception("No printable forms found");
            var formsFieldData = new List<List<FieldData>>();
            foreach (var item in filtered)
            {
                var form = item as FireFormData.Forms2023._1099_MISC;
                formsFieldData.Add(form.ToFieldData());
            }
            var formsFieldDataToPrint = FillFormsData(formsFieldData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient, parameters.DefaultData);
            var assembly = Assembly.GetExecutingAssembly();
            Stream fileStream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate gen = new Generate(fileStream, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted);
            foreach (var page in formsFieldDataToPrint) gen.ApplyDataToPage(page);
            //scale file save and generation 
            List<System.String> pdfFiles = gen.SaveToFiles();
            // Prints the saved files with the preprinted-paper offsets applied.
            Render render = new Render(pdfFiles, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }
        /// <summary>
        /// With one slot per page, both branches give one page per form. The SingleRecipient branch adds the
        /// full default list, while the other adds only defaults whose name ends in 1.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var output = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var row = new List<FieldData>();
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var part in item)
                        {
                            var copy = part.Clone();
                            if (copy.Name.Contains("#")) // number field as index
                            {
                                copy.Name = copy.Name + i; // append the form number to the end of the field name
                            }
                            row.Add(copy);
                        }
                        if (defaultData.Count > 0) row.AddRange(defaultData);
                    }
                    output.Add(row);
                }
            }
            else
            {
                var formNo = 1;
                var row = new List<FieldData>();
                foreach (var item in data)
                {
                    foreach (var part in item)
                    {
                        var copy = part.Clone();
                        if (copy.Name.Contains("#")) // number field as index
                        {
                            copy.Name = copy.Name + formNo; // append the form number to the end of the field name
                        }
                        row.Add(copy);
                    }
                    if (defaultData.Count > 0)
                    {
                        var sameForm = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        row.AddRange(sameForm);
                    }
                    // This check is true for every form at one per page, so each form is flushed
                    // to its own page.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        output.Add(row);
                        formNo = 0;
                        row = new List<FieldData>();
                    }
                    formNo++;
                }
                // Every form was already flushed above, so this row is empty by now and adds
                // nothing.
                if (row.Count > 0) output.Add(row);
            }
            return output;
        }
    }
}
