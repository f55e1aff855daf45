namespace FireFormInterfaces
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// A print layout that a host finds by its FormType, FormYear and Print attributes.
    /// </summary>
    public interface IPrint
    {
        /// <summary>
        /// Prints the forms into one PDF document.
        /// </summary>
        /// <param name="forms">The forms; objects of other types are left out.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>the PDF, positioned at its start</returns>
        Stream PrintToPDF(List<object> forms, PrintParameters parameters);

        /// <summary>
        /// Prints the forms on the default printer.
        /// </summary>
        /// <param name="forms">The forms; objects of other types are left out.</param>
        /// <param name="parameters">The parameters.</param>
        void Print(List<object> forms, PrintParameters parameters);
    }

    /// <summary>
    /// Names the form type a layout prints, such as "1099-MISC".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FormTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormTypeAttribute"/> class.
        /// </summary>
        /// <param name="formType">The form type.</param>
        public FormTypeAttribute(string formType)
        {
            FormType = formType;
        }

        /// <summary>
        /// Gets the form type.
        /// </summary>
        public string FormType { get; }
    }

    /// <summary>
    /// Names the tax year of the form a layout prints.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FormYearAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormYearAttribute"/> class.
        /// </summary>
        /// <param name="formYear">The form year.</param>
        public FormYearAttribute(int formYear)
        {
            FormYear = formYear;
        }

        /// <summary>
        /// Gets the form year.
        /// </summary>
        public int FormYear { get; }
    }

    /// <summary>
    /// Names the layout file a class prints.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PrintAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintAttribute"/> class.
        /// </summary>
        /// <param name="fileName">The layout's file name.</param>
        public PrintAttribute(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Gets the layout's file name.
        /// </summary>
        public string FileName { get; }
    }

    /// <summary>
    /// One named field of a form and the text printed in it.
    /// </summary>
    public class FieldData
    {
        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the text to print.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Copies this field.
        /// </summary>
        /// <returns>a new field with the same name and value</returns>
        public FieldData Clone()
        {
            return new FieldData { Name = Name, Value = Value };
        }
    }

    /// <summary>
    /// How a layout prints its forms.
    /// </summary>
    public class PrintParameters
    {
        /// <summary>
        /// How forms are put on a page.
        /// </summary>
        public enum FormKindEnum
        {
            /// <summary>
            /// Forms fill the slots of a page in order.
            /// </summary>
            MultipleRecipients,

            /// <summary>
            /// Each form fills every slot of its own page.
            /// </summary>
            SingleRecipient
        }

        /// <summary>
        /// What paper the forms are printed for.
        /// </summary>
        public enum PrintTypeEnum
        {
            /// <summary>
            /// Blank paper: the form is printed with its values.
            /// </summary>
            Blank,

            /// <summary>
            /// Paper that already carries the form: only the values are printed.
            /// </summary>
            Preprinted
        }

        /// <summary>
        /// Gets or sets the form kind.
        /// </summary>
        public FormKindEnum FormKind { get; set; }

        /// <summary>
        /// Gets or sets the print type.
        /// </summary>
        public PrintTypeEnum PrintType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether pages are marked DRAFT.
        /// </summary>
        public bool IsDraft { get; set; }

        /// <summary>
        /// Gets or sets the fields printed beside each form's own fields.
        /// </summary>
        public List<FieldData> DefaultData { get; set; } = new List<FieldData>();

        /// <summary>
        /// Gets or sets how far the printed page is moved, in PDF points (x right, y up).
        /// </summary>
        public PointF PrePrintedOffset { get; set; }

        /// <summary>
        /// Gets or sets how much the printed drawing grows, in PDF points.
        /// </summary>
        public SizeF PrePrintedSizeOffset { get; set; }
    }
}

namespace FireFormInterfaces.Forms2023
{
    /// <summary>
    /// The 2023 1099-MISC form.
    /// </summary>
    public interface I_1099_MISC
    {
    }
}
