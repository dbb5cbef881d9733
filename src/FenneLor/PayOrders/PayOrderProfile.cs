using System;

namespace FenneLor.PayOrders
{
	/// <summary>
	/// This holds one saved set of form values. Every form field is a plain string and none is
	/// validated here. Generate compares TransactionMode, RemittingCurrency and PurposeOfRemittance
	/// to exact literals, so values stored here must match those spellings.
	/// </summary>
	public class PayOrderProfile
	{
		public int Id { get; set; }
		public string ProfileName { get; set; }
		public string BankCode { get; set; }
		public DateTime CreatedDate { get; set; }
		public DateTime ModifiedDate { get; set; }

		// ============================================================
		// FORM FIELDS - Based on Meezan Bank Remittance Application Form
		// All fields are STRING type only (no lookup tables)
		// ============================================================

		// 1. Form Date and Branch
		public string FormDate { get; set; }
		public string BranchNameCode { get; set; }

		// 2. Transaction Details
		public string TransactionMode { get; set; }        // PO, RTGS, FTT, FDD, Other
		public string TransactionModeOther { get; set; }   // Text when mode = Other
		public string RemittingCurrency { get; set; }      // PKR, USD, EUR, etc.
		public string RemittingCurrencyOther { get; set; }// Text when currency = Other

		// 3. Transaction Amounts
		public string AmountInFigures { get; set; }       // e.g., "500000"
		public string AmountInWords { get; set; }        // e.g., "Five Hundred Thousand Only"

		// 4. Purpose of Remittance
		public string PurposeOfRemittance { get; set; }  // Education, FamilySupport, Medical, Other
		public string PurposeOther { get; set; }         // Text when purpose = Other

		// 5. Beneficiary Information
		public string BeneficiaryName { get; set; }
		public string BeneficiaryContact { get; set; }
		public string BeneficiaryAddress { get; set; }
		public string BeneficiaryCity { get; set; }
		public string BeneficiaryCountry { get; set; }
		public string BeneficiaryIdNumber { get; set; }
		public string BeneficiaryNtnRegistration { get; set; }

		// 6. Beneficiary Account / Beneficiary Bank
		public string BeneficiaryAccountIban { get; set; }
		public string BeneficiaryBankNameAddress { get; set; }
		public string BeneficiaryBankCity { get; set; }
		public string BeneficiaryBankCountry { get; set; }
		public string BeneficiarySwiftCode { get; set; }
		public string BeneficiarySortBsb { get; set; }
		public string BeneficiaryNationality { get; set; }
		public string BeneficiaryDob { get; set; }
		public string BeneficiaryRelationship { get; set; }

		// 7. Intermediary Bank (if applicable)
		public string IntermediaryBankNameAddress { get; set; }
		public string IntermediaryBankCity { get; set; }
		public string IntermediaryBankCountry { get; set; }
		public string IntermediarySwiftCode { get; set; }
		public string IntermediarySortBsb { get; set; }

		// 8. Applicant Information
		public string AccountTitle { get; set; }
		public string AccountCurrency { get; set; }
		/// <summary>
		/// Dashes may be stored here because Generate removes them. Only 14 characters after that
		/// are printed.
		/// </summary>
		public string AccountNumber { get; set; }
		public string ChequeNumber { get; set; }
		public string ChequeDated { get; set; }

		// 9. Authorized Person
		public string AuthorizedPersonName { get; set; }
		public string AuthorizedPersonCnic { get; set; }

		public PayOrderProfile()
		{
			// New profiles default to bank code "MZ", the Meezan form this generator fills.
			BankCode = "MZ";
			ProfileName = "";

			// Initialize all string fields
			FormDate = "";
			BranchNameCode = "";
			// The defaults PO and PKR mean a new profile prints those two ticks even before the
			// user edits it.
			TransactionMode = "PO";
			TransactionModeOther = "";
			RemittingCurrency = "PKR";
			RemittingCurrencyOther = "";
			AmountInFigures = "";
			AmountInWords = "";
			// An empty purpose matches no case in Generate, so no purpose box is ticked by
			// default.
			PurposeOfRemittance = "";
			PurposeOther = "";
			BeneficiaryName = "";
			BeneficiaryContact = "";
			BeneficiaryAddress = "";
			BeneficiaryCity = "";
			BeneficiaryCountry = "";
			BeneficiaryIdNumber = "";
			BeneficiaryNtnRegistration = "";
			BeneficiaryAccountIban = "";
			BeneficiaryBankNameAddress = "";
			BeneficiaryBankCity = "";
			BeneficiaryBankCountry = "";
			BeneficiarySwiftCode = "";
			BeneficiarySortBsb = "";
			BeneficiaryNationality = "";
			BeneficiaryDob = "";
			BeneficiaryRelationship = "";
			IntermediaryBankNameAddress = "";
			IntermediaryBankCity = "";
			IntermediaryBankCountry = "";
			IntermediarySwiftCode = "";
			IntermediarySortBsb = "";
			AccountTitle = "";
			AccountCurrency = "";
			AccountNumber = "";
			ChequeNumber = "";
			ChequeDated = "";
			AuthorizedPersonName = "";
			AuthorizedPersonCnic = "";

			// Both dates use local time from DateTime.Now. Nothing here updates ModifiedDate on
			// later edits.
			CreatedDate = DateTime.Now;
			ModifiedDate = DateTime.Now;
		}

		/// <summary>
		/// The profile name is returned so list controls show it. A new profile shows as blank
		/// until it is named.
		/// </summary>
		public override string ToString()
		{
			return ProfileName;
		}
	}
}
