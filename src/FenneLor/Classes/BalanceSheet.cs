/*
 * Models one balance-sheet row, with its debit, credit and balance, alongside nested account,
 * chequebook, cheque and bank types that point at one another through object references. The row
 * class can also build a SQL Server Compact connection to a local database file.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace FenneLor.Classes
{
    class BalanceSheet
    {

        /// <summary>
        /// Account refers to its bank both by BankId and by a Bank reference, and nothing here
        /// keeps the two in step.
        /// </summary>
        public class Account
        {
            public int AccountId { get; set; }
            public string AccountNumber { get; set; }
            public int BankId { get; set; }
            public Chequebook Chequebook { get; set; }
            public Bank Bank { get; set; }

        }
        public class Chequebook
        {
            public int ChequebookId { get; set; }
            /// <summary>
            /// Starts out null, so a caller must assign a list before adding cheques.
            /// </summary>
            public List<Cheque> Cheques { get; set; }
            public Account Account { get; set; }


        }
        public class Cheque
        {
            public int ChequeId { get; set; }
            public int ChequeNumber { get; set; }
            public Chequebook Chequebook { get; set; }
        }
        public class Bank
        {
            /// <summary>
            /// One static list serves the whole process, so every caller reads and changes the same
            /// Banks.
            /// </summary>
            public static List<Bank> Banks { get; } = new List<Bank>();
            public int BankId { get; set; }
            public string Name { get; set; }
            private List<Account> accounts;
        }

        public int EntryNumber { get; set; }
        public string BankName { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal Balance { get; set; }

        private SqlCeConnection GetConnection()
        {
            // The relative file name resolves against the process's current directory, not the
            // executable's folder.
            // Returned unopened; the caller must open it and dispose of it.
            return new SqlCeConnection(@"Data Source = TranscationRecords.sdf; Persist Security Info = False");
        }
    }

}
