namespace FireFormData.Forms2023
{
    using System.Collections.Generic;
    using System.Globalization;
    using FireFormInterfaces;
    using FireFormInterfaces.Forms2023;

    /// <summary>
    /// The data of one 2023 1099-MISC form, one property per box.
    /// </summary>
    public class _1099_MISC : I_1099_MISC
    {
        /// <summary>Gets or sets a value indicating whether the form is VOID.</summary>
        public bool Void { get; set; }

        /// <summary>Gets or sets a value indicating whether the form is CORRECTED.</summary>
        public bool Corrected { get; set; }

        /// <summary>Gets or sets the payer's name.</summary>
        public string PayerName { get; set; }

        /// <summary>Gets or sets the payer's street address, city, state and ZIP.</summary>
        public string PayerAddress { get; set; }

        /// <summary>Gets or sets the payer's telephone number.</summary>
        public string PayerPhone { get; set; }

        /// <summary>Gets or sets the payer's TIN.</summary>
        public string PayerTIN { get; set; }

        /// <summary>Gets or sets the recipient's TIN.</summary>
        public string RecipientTIN { get; set; }

        /// <summary>Gets or sets the recipient's name.</summary>
        public string RecipientName { get; set; }

        /// <summary>Gets or sets the recipient's street address.</summary>
        public string RecipientStreet { get; set; }

        /// <summary>Gets or sets the recipient's city, state and ZIP.</summary>
        public string RecipientCityStateZip { get; set; }

        /// <summary>Gets or sets the account number.</summary>
        public string AccountNumber { get; set; }

        /// <summary>Gets or sets a value indicating whether a 2nd TIN notice was sent.</summary>
        public bool SecondTINNotice { get; set; }

        /// <summary>Gets or sets box 1, rents.</summary>
        public decimal Box1Rents { get; set; }

        /// <summary>Gets or sets box 2, royalties.</summary>
        public decimal Box2Royalties { get; set; }

        /// <summary>Gets or sets box 3, other income.</summary>
        public decimal Box3OtherIncome { get; set; }

        /// <summary>Gets or sets box 4, federal income tax withheld.</summary>
        public decimal Box4FederalIncomeTaxWithheld { get; set; }

        /// <summary>Gets or sets box 5, fishing boat proceeds.</summary>
        public decimal Box5FishingBoatProceeds { get; set; }

        /// <summary>Gets or sets box 6, medical and health care payments.</summary>
        public decimal Box6MedicalHealthCarePayments { get; set; }

        /// <summary>Gets or sets box 7, direct sales of $5,000 or more for resale.</summary>
        public bool Box7DirectSales { get; set; }

        /// <summary>Gets or sets box 8, substitute payments in lieu of dividends or interest.</summary>
        public decimal Box8SubstitutePayments { get; set; }

        /// <summary>Gets or sets box 9, crop insurance proceeds.</summary>
        public decimal Box9CropInsuranceProceeds { get; set; }

        /// <summary>Gets or sets box 10, gross proceeds paid to an attorney.</summary>
        public decimal Box10GrossProceedsAttorney { get; set; }

        /// <summary>Gets or sets box 11, fish purchased for resale.</summary>
        public decimal Box11FishPurchasedForResale { get; set; }

        /// <summary>Gets or sets box 12, section 409A deferrals.</summary>
        public decimal Box12Section409ADeferrals { get; set; }

        /// <summary>Gets or sets box 13, FATCA filing requirement.</summary>
        public bool Box13FATCA { get; set; }

        /// <summary>Gets or sets box 14, excess golden parachute payments.</summary>
        public decimal Box14ExcessGoldenParachute { get; set; }

        /// <summary>Gets or sets box 15, nonqualified deferred compensation.</summary>
        public decimal Box15NonqualifiedDeferredCompensation { get; set; }

        /// <summary>Gets or sets box 16, state tax withheld.</summary>
        public decimal Box16StateTaxWithheld { get; set; }

        /// <summary>Gets or sets box 17, the state and the payer's state number.</summary>
        public string Box17StatePayerStateNo { get; set; }

        /// <summary>Gets or sets box 18, state income.</summary>
        public decimal Box18StateIncome { get; set; }

        /// <summary>
        /// Gives one field per property, named after it with "#" at the end: amounts with two
        /// decimals and blank when zero, a ticked box as X.
        /// </summary>
        /// <returns>the form's fields</returns>
        public List<FieldData> ToFieldData()
        {
            var fields = new List<FieldData>();
            foreach (var property in GetType().GetProperties())
            {
                var value = property.GetValue(this);
                string text;
                if (value is decimal amount)
                {
                    text = amount == 0 ? string.Empty : amount.ToString("0.00", CultureInfo.InvariantCulture);
                }
                else if (value is bool ticked)
                {
                    text = ticked ? "X" : string.Empty;
                }
                else
                {
                    text = (string)value ?? string.Empty;
                }
                fields.Add(new FieldData { Name = property.Name + "#", Value = text });
            }
            return fields;
        }
    }
}
