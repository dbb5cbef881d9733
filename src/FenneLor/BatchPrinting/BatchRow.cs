/*
 * Holds one cheque's input for batch printing; it is filled by import or the UI and consumed by
 * PrintSingleCheque and export.
 */
using System;

namespace FenneLor.BatchPrinting
{
    public class BatchRow
    {
        public DateTime Date { get; set; } = DateTime.Today;
        /// <summary>
        /// Empty string defaults keep export and the form setters free of nulls when a field is
        /// never assigned.
        /// </summary>
        public string BankCode { get; set; } = "";
        public string BankName { get; set; } = "";
        public string Payee { get; set; } = "";
        public string Amount { get; set; } = "";
        public string Remarks { get; set; } = "";

        // Advanced mode fields
        public string AccountNumber { get; set; } = "";
        public string ChequebookName { get; set; } = "";
        public string ChequeNumber { get; set; } = "";
        public bool CashWithdrawalOnly { get; set; }
        public bool ClearingOnly { get; set; }
        public bool OpenPayee { get; set; }
        public bool OpenAmount { get; set; }
        public bool ACPayeeOnly { get; set; }
        public bool CashCrossOnly { get; set; }
        public bool BearersCross { get; set; }
        public bool PrintCounter { get; set; }
        /// <summary>
        /// Import may replace this with "" or any typed text; only the exact listed values select a
        /// stamp.
        /// </summary>
        public string StampSelection { get; set; } = "None"; // None, Stamp 1, Stamp 2, Stamp 3
        public string SignSelection { get; set; } = "None";  // None, Sign 1, Sign 2, Sign 3

        // Status tracking
        public string Status { get; set; } = "Pending";
    }
}
