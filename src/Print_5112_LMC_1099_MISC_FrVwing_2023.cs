/*
 * Turns 1099-MISC records into filled PDF pages through four near-identical printer classes. Each
 * class is bound to its own embedded template and a page capacity of one or two forms. Every entry
 * point runs the same pipeline: ExtractOperableItems filters the incoming objects, each record is
 * flattened with ToFieldData, and FillFormsData groups those field lists into one list per page. A
 * Generate instance built from the template then receives one ApplyDataToPage call per page.
 * PrintToPDF returns the result as an in-memory stream, while Print saves page files and hands
 * them to Render; the classes keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using FireFormInterfaces;
using FireFormInterfaces.Forms2023;

namespace LanviLor.Forms2023
{
  /// <summary>
  /// Prints one 1099-MISC per page, because FORMS_PER_PAGE is 1 and so FillFormsData emits one page
  /// per input record in both of its modes.
  /// </summary>
  [FormType("1099-MISC"), FormYear(2023), Print("5112_LMC-1099-MISC-FrVwing_2023.pdf")]
  public class Print_5112_LMC_1099_MISC_FrVwing_2023 : IPrint
  {
    /// <summary>
    /// Manifest resource name looked up in the executing assembly; it must match an embedded
    /// resource exactly, otherwise GetManifestResourceStream returns null and Generate is
    /// constructed with no template stream.
    /// </summary>
    public const string RESOURCE_NAME = "5a06e079-c7c2-4b8e-bff1-62b447addaea";
    /// <summary>
    /// Page capacity handed to FillFormsData; it sets how many copies or consecutive records share
    /// a page and the highest number appended to "#" field names.
    /// </summary>
    public const int FORMS_PER_PAGE = 1;

    /// <summary>
    /// Keeps only objects whose runtime type implements I_1099_MISC, in their original order; other
    /// objects are dropped without error, and a null element makes GetType throw
    /// NullReferenceException.
    /// </summary>
    public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
    {
      Type type = typeof(I_1099_MISC);

      return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
    }

    public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
    {
      List<I_1099_MISC> op_items = ExtractOperableItems(forms);

      // An empty selection stops here, before any template is opened, so FillFormsData and
      // Generate never receive an empty record list.
      if (op_items.Count == 0)
      {
        throw new Exception("No printable forms found");
      }
      List<List<FieldData>> all_data = new List<List<FieldData>>();

      foreach (I_1099_MISC item in op_items)
      {
        // The cast uses "as", so a record that implements I_1099_MISC but is not the concrete
        // FireFormData type yields null, and the ToFieldData call then throws
        // NullReferenceException.
        FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
        all_data.Add(form.ToFieldData());
      }

      // The SingleRecipient form kind selects the copy mode of FillFormsData; any other kind packs
      // consecutive records onto shared pages.
      List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

      Assembly assembly = Assembly.GetExecutingAssembly();
      Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
      // The preprinted flag is true only for PrintTypeEnum.Preprinted; the draft flag is passed
      // straight from the parameters.
      Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

      // Pages are applied in the order FillFormsData produced them, which follows the order of the
      // input records.
      foreach (List<FieldData> data in filled_data)
      {
        generator.ApplyDataToPage(data);
      }

      // GetTempFileName creates an empty file with a unique name, Save writes the document into
      // it, and its full contents are read back before the file is removed.
      string out_path = Path.GetTempFileName();
      generator.Save(out_path);

      MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(out_path));

      memoryStream.Position = 0;

      // ReadAllBytes has already taken the whole file into the MemoryStream's own array, so the
      // returned stream does not depend on this file.
      File.Delete(out_path);

      return memoryStream;
    }
    /// <summary>
    /// Shares the PrintToPDF pipeline up to page filling, then sends the pages to Render instead of
    /// returning them; the caller gets no result value.
    /// </summary>
    public void Print(List<object> forms, PrintParameters parameters)
    {
      List<I_1099_MISC> op_items = ExtractOperableItems(forms);

      if (op_items.Count == 0)
      {
        throw new Exception("No printable forms found");
      }
      List<List<FieldData>> all_data = new List<List<FieldData>>();

      foreach (I_1099_MISC item in op_items)
      {
        FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
        all_data.Add(form.ToFieldData());
      }

      List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

      Assembly assembly = Assembly.GetExecutingAssembly();
      Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
      Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

      foreach (List<FieldData> data in filled_data)
      {
        generator.ApplyDataToPage(data);
      }

      List<string> files = generator.SaveToFiles();

      // SaveToFiles supplies the file paths Render works from; PrePrintedOffset and
      // PrePrintedSizeOffset are passed along unchanged.
      Render render = new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
      render.PrintPdf();
    }

    /// <summary>
    /// Converts one field list per record into one field list per page. Field names containing "#"
    /// get the slot number appended, so a field named "A#" becomes "A#1" in slot 1. The defaultData
    /// argument must not be null, because its Count is read for every record.
    /// </summary>
    private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
    {
      var filled = new List<List<FieldData>>();
      // Copy mode gives each record its own page, filled with numberOfFormsPerPage copies of that
      // record's fields.
      if (sameRecipientPerPage)
      {
        foreach (var taxFormData in data)
        {
          var filledData = new List<FieldData>();
          for (var formNo = 1; formNo <= numberOfFormsPerPage; formNo++)
          {
            foreach (var field in taxFormData)
            {
              // The Name change is made on the result of Clone, and each pass clones again from
              // taxFormData, so every pass starts from the field's original name.
              var myClone = field.Clone();
              if (myClone.Name.Contains("#"))
                myClone.Name += formNo;
              filledData.Add(myClone);
            }
            // In copy mode the whole default list is appended after every copy, unfiltered and
            // uncloned, so with a capacity of 2 each default field appears twice on a page.
            if (defaultData.Count > 0)
            {
              filledData.AddRange(defaultData);
            }
          }

          filled.Add(filledData);
        }
      }
      else
      {
        // Packing mode fills slots 1 to numberOfFormsPerPage with consecutive records before a new
        // page starts; formNo holds the current slot.
        int formNo = 1;
        var filledData = new List<FieldData>();
        foreach (var taxFormData in data)
        {
          foreach (var field in taxFormData)
          {
            var myClone = field.Clone();
            if (myClone.Name.Contains("#"))
              myClone.Name += formNo;
            filledData.Add(myClone);
          }
          if (defaultData.Count > 0)
          {
            // Only defaults whose name ends with the current slot number as text are added, so
            // slot 1 takes names ending in "1"; the test is a plain string suffix match.
            var myDefaultData = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
            filledData.AddRange(myDefaultData);
          }

          // After the last slot is filled the page is closed, and formNo is set to 0 so the
          // increment below returns it to 1; with a capacity of 1 this happens for every record,
          // keeping formNo at 1.
          if (formNo >= numberOfFormsPerPage)
          {
            filled.Add(filledData);
            formNo = 0;
            filledData = new List<FieldData>();
          }
          formNo++;
        }
        // A partly filled last page is still emitted, so records left after the final full page
        // are not lost.
        if (filledData.Count > 0)
        {
          filled.Add(filledData);
        }
      }

      return filled;
    }
  }

        /// <summary>
        /// Uses the same pipeline and one-form-per-page capacity as
        /// Print_5112_LMC_1099_MISC_FrVwing_2023, but loads a different embedded template through
        /// its own RESOURCE_NAME.
        /// </summary>
        [FormType("1099-MISC"), FormYear(2023), Print("5112_LMC-1099MISC-2023-Backer-FrVwing.pdf")]
    public class Print_5112_LMC_1099MISC_2023_Backer_FrVwing : IPrint
    {
        /// <summary>
        /// Key of this class's embedded template; only this value separates its output from the
        /// first class.
        /// </summary>
        public const string RESOURCE_NAME = "09a52f91-d247-48ab-8fa9-6a6be3664ace";
        public const int FORMS_PER_PAGE = 1;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            Type type = typeof(I_1099_MISC);

            // Filters by runtime type, so any object implementing I_1099_MISC passes, though later
            // steps also require the concrete FireFormData record type.
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            // Throws a plain Exception when nothing printable remains, including when the input
            // list itself is empty.
            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            // With a capacity of 1 both modes of FillFormsData yield one page per record, and
            // every "#" name gets the suffix 1.
            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                generator.ApplyDataToPage(data);
            }

            string out_path = Path.GetTempFileName();
            // Save writes the whole generated document to the temporary path that GetTempFileName
            // created.
            generator.Save(out_path);

            MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(out_path));

            memoryStream.Position = 0;

            // The temporary file is removed only after its bytes have been copied into memory.
            File.Delete(out_path);

            return memoryStream;
        }
        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                generator.ApplyDataToPage(data);
            }

            // Printing works from files that SaveToFiles writes, not from the in-memory output
            // PrintToPDF produces.
            List<string> files = generator.SaveToFiles();

            Render render = new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }

        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var filled = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                foreach (var taxFormData in data)
                {
                    var filledData = new List<FieldData>();
                    for (var formNo = 1; formNo <= numberOfFormsPerPage; formNo++)
                    {
                        foreach (var field in taxFormData)
                        {
                            var myClone = field.Clone();
                            // Only names containing "#" receive the slot suffix; all other names
                            // pass through unchanged and repeat once per copy.
                            if (myClone.Name.Contains("#"))
                                myClone.Name += formNo;
                            filledData.Add(myClone);
                        }
                        if (defaultData.Count > 0)
                        {
                            // Defaults are added after each copy's own fields, in their original
                            // order.
                            filledData.AddRange(defaultData);
                        }
                    }

                    filled.Add(filledData);
                }
            }
            else
            {
                int formNo = 1;
                var filledData = new List<FieldData>();
                foreach (var taxFormData in data)
                {
                    foreach (var field in taxFormData)
                    {
                        var myClone = field.Clone();
                        if (myClone.Name.Contains("#"))
                            myClone.Name += formNo;
                        filledData.Add(myClone);
                    }
                    if (defaultData.Count > 0)
                    {
                        // Slot filtering runs once per record; with a capacity of 1 only defaults
                        // whose names end in "1" are ever included.
                        var myDefaultData = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        filledData.AddRange(myDefaultData);
                    }

                    if (formNo >= numberOfFormsPerPage)
                    {
                        filled.Add(filledData);
                        formNo = 0;
                        filledData = new List<FieldData>();
                    }
                    formNo++;
                }
                // In this class every record closes its page at once, so this final check finds an
                // empty list and adds nothing.
                if (filledData.Count > 0)
                {
                    filled.Add(filledData);
                }
            }

            return filled;
        }
    }

    /// <summary>
    /// Prints two 1099-MISC forms per page from its own embedded template; FORMS_PER_PAGE of 2
    /// changes how FillFormsData groups records.
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023), Print("5111_LMB-1099MISC-2023_Output.pdf")]
    public class Print_5111_LMB_1099MISC_2023_Output : IPrint
    {
        public const string RESOURCE_NAME = "ee285132-c7eb-4c74-81fc-d96cd7ec6ca6";
        /// <summary>
        /// A value of 2 lets packing mode put two consecutive records on a page, and makes copy
        /// mode print each record twice on one page.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            Type type = typeof(I_1099_MISC);

            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                // Each record is flattened on its own; grouping into pages happens only later, in
                // FillFormsData.
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            // Example: three records in packing mode give two pages (records 1 and 2, then record
            // 3 alone); in copy mode they give three pages, each holding one record in both slots.
            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                // Each list in filled_data becomes one page, so the page count equals the number
                // of lists FillFormsData returned.
                generator.ApplyDataToPage(data);
            }

            string out_path = Path.GetTempFileName();
            generator.Save(out_path);

            MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(out_path));

            memoryStream.Position = 0;

            File.Delete(out_path);

            return memoryStream;
        }
        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                generator.ApplyDataToPage(data);
            }

            // SaveToFiles is called only after every page has been applied.
            List<string> files = generator.SaveToFiles();

            Render render = new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            render.PrintPdf();
        }

        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var filled = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                foreach (var taxFormData in data)
                {
                    var filledData = new List<FieldData>();
                    for (var formNo = 1; formNo <= numberOfFormsPerPage; formNo++)
                    {
                        foreach (var field in taxFormData)
                        {
                            var myClone = field.Clone();
                            if (myClone.Name.Contains("#"))
                                myClone.Name += formNo;
                            filledData.Add(myClone);
                        }
                        if (defaultData.Count > 0)
                        {
                            filledData.AddRange(defaultData);
                        }
                    }

                    filled.Add(filledData);
                }
            }
            else
            {
                int formNo = 1;
                var filledData = new List<FieldData>();
                foreach (var taxFormData in data)
                {
                    foreach (var field in taxFormData)
                    {
                        var myClone = field.Clone();
                        if (myClone.Name.Contains("#"))
                            myClone.Name += formNo;
                        filledData.Add(myClone);
                    }
                    if (defaultData.Count > 0)
                    {
                        // Example: for the second record on a page formNo is 2, so a default named
                        // "X2" is added and "X1" is skipped.
                        var myDefaultData = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        filledData.AddRange(myDefaultData);
                    }

                    if (formNo >= numberOfFormsPerPage)
                    {
                        filled.Add(filledData);
                        formNo = 0;
                        filledData = new List<FieldData>();
                    }
                    // Trace for records r1, r2, r3: r1 goes to slot 1 and formNo becomes 2; r2
                    // goes to slot 2, the page closes and formNo returns to 1; r3 goes to slot 1;
                    // the loop ends with r3's page still open.
                    formNo++;
                }
                if (filledData.Count > 0)
                {
                    // Here that open page, holding only slot 1, becomes the last page; slot 2
                    // fields receive no data.
                    filled.Add(filledData);
                }
            }

            return filled;
        }
    }
    /// <summary>
    /// Matches Print_5111_LMB_1099MISC_2023_Output in capacity and logic, but reads the template
    /// stored under a different RESOURCE_NAME.
    /// </summary>
    [FormType("1099-MISC"), FormYear(2023), Print("5111_LMB-1099MISC-2022_Output.pdf")]
    public class Print_5111_LMB_1099MISC_2022_Output : IPrint
    {
        /// <summary>
        /// Template key for this class; GetManifestResourceStream is given this exact string.
        /// </summary>
        public const string RESOURCE_NAME = "40c53f80-8ea7-43bf-8e8b-1a13a426bd0c";
        public const int FORMS_PER_PAGE = 2;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            Type type = typeof(I_1099_MISC);

            // Result order follows the input order, which fixes the order of records on the
            // printed pages.
            return objects.Where(q => type.IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            // Checked before any template work, so an input with only non-1099-MISC objects fails
            // without opening a resource.
            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            // Form kind picks the mode; capacity 2 applies in both.
            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            // The template stream goes to Generate, and no other step here reads from it.
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                generator.ApplyDataToPage(data);
            }

            string out_path = Path.GetTempFileName();
            generator.Save(out_path);

            MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(out_path));

            memoryStream.Position = 0;

            // Delete runs only after the bytes have been copied, so the stream returned below
            // stays readable.
            File.Delete(out_path);

            return memoryStream;
        }
        /// <summary>
        /// Printing variant; it fills pages exactly as PrintToPDF does, then renders the saved
        /// files.
        /// </summary>
        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC> op_items = ExtractOperableItems(forms);

            if (op_items.Count == 0)
            {
                throw new Exception("No printable forms found");
            }
            List<List<FieldData>> all_data = new List<List<FieldData>>();

            foreach (I_1099_MISC item in op_items)
            {
                FireFormData.Forms2023._1099_MISC form = item as FireFormData.Forms2023._1099_MISC;
                all_data.Add(form.ToFieldData());
            }

            List<List<FieldData>> filled_data = FillFormsData(all_data, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.SingleRecipient), parameters.DefaultData);

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resource_stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
            Generate generator = new Generate(resource_stream, parameters.IsDraft, (parameters.PrintType == PrintParameters.PrintTypeEnum.Preprinted));

            foreach (List<FieldData> data in filled_data)
            {
                generator.ApplyDataToPage(data);
            }

            List<string> files = generator.SaveToFiles();

            Render render = new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            // Render receives both offsets unchanged.
            render.PrintPdf();
        }

        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var filled = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                foreach (var taxFormData in data)
                {
                    // In copy mode each record starts a fresh page list, so records never share a
                    // page in this branch.
                    var filledData = new List<FieldData>();
                    for (var formNo = 1; formNo <= numberOfFormsPerPage; formNo++)
                    {
                        foreach (var field in taxFormData)
                        {
                            var myClone = field.Clone();
                            if (myClone.Name.Contains("#"))
                                myClone.Name += formNo;
                            filledData.Add(myClone);
                        }
                        if (defaultData.Count > 0)
                        {
                            // The same default objects are added once per copy, twice per page at
                            // this capacity.
                            filledData.AddRange(defaultData);
                        }
                    }

                    filled.Add(filledData);
                }
            }
            else
            {
                // Slot counting starts at 1 and is shared across records, which is how two records
                // land on one page.
                int formNo = 1;
                var filledData = new List<FieldData>();
                foreach (var taxFormData in data)
                {
                    foreach (var field in taxFormData)
                    {
                        var myClone = field.Clone();
                        if (myClone.Name.Contains("#"))
                            myClone.Name += formNo;
                        filledData.Add(myClone);
                    }
                    if (defaultData.Count > 0)
                    {
                        var myDefaultData = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        filledData.AddRange(myDefaultData);
                    }

                    // At capacity 2 this closes a page after every second record.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        filled.Add(filledData);
                        formNo = 0;
                        filledData = new List<FieldData>();
                    }
                    formNo++;
                }
                // An odd record count leaves one open page, and it is emitted here.
                if (filledData.Count > 0)
                {
                    filled.Add(filledData);
                }
            }

            // Returns a list with one entry per page, in input order.
            return filled;
        }
    }
}
