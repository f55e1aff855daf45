/*
 * Picks a 2023 1099-MISC layout class by matching its Print attribute's file name to the first
 * argument, creates it, and hands it three sample forms. Flags found anywhere on the command line
 * build the PrintParameters. The second argument decides whether the layout prints to the default
 * printer or its PDF stream is copied into a file.
 */
namespace LanviLor.Forms2023.Example
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using FireFormData.Forms2023;
    using FireFormInterfaces;

    /// <summary>
    /// The host's part: finds a layout by its attributes and runs it on three 1099-MISC forms.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Usage: LAYOUT_FILE (OUTPUT.pdf | --print) [--single] [--draft] [--preprinted]
        /// </summary>
        /// <param name="args">The command line.</param>
        /// <returns>0 when the layout ran, 1 when it was not found, 2 for a wrong command line</returns>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: LAYOUT_FILE (OUTPUT.pdf | --print) [--single] [--draft] [--preprinted]");
                return 2;
            }

            // Only the assembly holding Generate is searched. A class missing any of the three
            // attributes gets null from the ?. checks and is skipped rather than throwing. If
            // several classes match, the first one found wins.
            var type = typeof(Generate).Assembly.GetTypes().FirstOrDefault(t =>
                typeof(IPrint).IsAssignableFrom(t)
                && t.GetCustomAttribute<PrintAttribute>()?.FileName == args[0]
                && t.GetCustomAttribute<FormTypeAttribute>()?.FormType == "1099-MISC"
                && t.GetCustomAttribute<FormYearAttribute>()?.FormYear == 2023);
            if (type == null)
            {
                Console.Error.WriteLine($"No 1099-MISC 2023 layout prints {args[0]}");
                return 1;
            }
            // CreateInstance needs a public parameterless constructor and throws without one.
            var layout = (IPrint)Activator.CreateInstance(type);

            var forms = new List<object>
            {
                new _1099_MISC { PayerName = "Lanvi Supplies Inc.", PayerTIN = "12-3456789", RecipientName = "Alice Adams", RecipientTIN = "123-45-6789", Box1Rents = 12000m, Box4FederalIncomeTaxWithheld = 1200m },
                new _1099_MISC { PayerName = "Lanvi Supplies Inc.", PayerTIN = "12-3456789", RecipientName = "Bob Brown", RecipientTIN = "234-56-7890", Box3OtherIncome = 640.50m, Box7DirectSales = true },
                new _1099_MISC { PayerName = "Lanvi Supplies Inc.", PayerTIN = "12-3456789", RecipientName = "Carol Clark", RecipientTIN = "345-67-8901", Box10GrossProceedsAttorney = 2500m, Corrected = true },
            };
            // Flags match by exact text at any position, and unknown words are ignored. With no
            // flags, the parameters are MultipleRecipients, Blank and not draft.
            var parameters = new PrintParameters
            {
                FormKind = args.Contains("--single") ? PrintParameters.FormKindEnum.SingleRecipient : PrintParameters.FormKindEnum.MultipleRecipients,
                PrintType = args.Contains("--preprinted") ? PrintParameters.PrintTypeEnum.Preprinted : PrintParameters.PrintTypeEnum.Blank,
                IsDraft = args.Contains("--draft"),
            };

            // Any second argument other than exactly "--print" is taken as the output path.
            if (args[1] == "--print")
            {
                layout.Print(forms, parameters);
                Console.WriteLine($"{type.Name}: printed {forms.Count} forms to the default printer");
            }
            else
            {
                // PrintToPDF returns its stream at the start, so CopyTo writes the whole PDF.
                // File.Create replaces any existing file, and both usings close their streams even
                // if the copy throws.
                using (var pdf = layout.PrintToPDF(forms, parameters))
                using (var file = File.Create(args[1]))
                {
                    pdf.CopyTo(file);
                }
                Console.WriteLine($"{type.Name}: wrote {forms.Count} forms to {args[1]}");
            }
            return 0;
        }
    }
}
