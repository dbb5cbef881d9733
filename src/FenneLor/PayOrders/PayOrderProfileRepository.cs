/*
 * Stores and loads pay order profiles in a SQL Server Compact table named PayOrderProfiles, one
 * row per profile. Every public method opens its own connection from
 * DatabaseHelper.ConnectionString, runs parameterised commands on it and disposes everything
 * before returning, so no state is shared between calls. Writes go through AddAllParameters, which
 * replaces null strings with defaults, and reads go through MapFromReader, which applies matching
 * defaults when it builds objects. Failures never escape: each method catches any exception and
 * reports it as an empty list, null, 0 or false. Save chooses between Insert and Update from the
 * profile's Id.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using FenneLor.Database;

namespace FenneLor.PayOrders
{
    public static class PayOrderProfileRepository
    {
        /// <summary>
        /// Returns the profiles of one bank code sorted by ProfileName. The default "MZ" is the
        /// same value AddAllParameters stores for a null BankCode, so profiles saved without a bank
        /// code appear in a call with no argument.
        /// </summary>
        public static List<PayOrderProfile> GetAll(string bankCode = "MZ")
        {
            var list = new List<PayOrderProfile>();
            // Any failure, from opening the connection to mapping a row, lands in the empty catch.
            // The caller then gets the rows read before the failure, or an empty list, which looks
            // the same as a bank code that has no profiles.
            try
            {
                // The using blocks close the connection and reader on every path, including when
                // an exception jumps to the catch.
                using (var con = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SqlCeCommand(
                        "SELECT * FROM PayOrderProfiles WHERE BankCode = @BankCode ORDER BY ProfileName", con))
                    {
                        cmd.Parameters.AddWithValue("@BankCode", bankCode);
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                list.Add(MapFromReader(reader));
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return list;
        }

        /// <summary>
        /// Returns the profile whose Id matches, or null when no row matches or any exception is
        /// thrown.
        /// </summary>
        public static PayOrderProfile GetById(int id)
        {
            try
            {
                using (var con = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SqlCeCommand(
                        "SELECT * FROM PayOrderProfiles WHERE Id = @Id", con))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // Only the first returned row is mapped; if several rows share the Id,
                            // the rest are ignored.
                            if (reader.Read())
                                return MapFromReader(reader);
                        }
                    }
                }
            }
            catch (Exception) { }
            // Reached both when the query finds no row and after a caught exception.
            return null;
        }

        /// <summary>
        /// Inserts p as a new row and returns the identity value the database assigned, or 0 when
        /// the insert or the identity lookup fails. p.Id itself is not changed here, so the caller
        /// must take the returned value to know the new key.
        /// </summary>
        public static int Insert(PayOrderProfile p)
        {
            try
            {
                using (var con = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    con.Open();
                    // The column list and the VALUES list must stay in the same order, and every
                    // placeholder needs a parameter of the same name from AddAllParameters.
                    using (var cmd = new SqlCeCommand(@"
                        INSERT INTO PayOrderProfiles (
                            ProfileName, BankCode, FormDate, BranchNameCode,
                            TransactionMode, TransactionModeOther, RemittingCurrency, RemittingCurrencyOther,
                            AmountInFigures, AmountInWords, PurposeOfRemittance, PurposeOther,
                            BeneficiaryName, BeneficiaryContact, BeneficiaryAddress, BeneficiaryCity, BeneficiaryCountry,
                            BeneficiaryIdNumber, BeneficiaryNtnRegistration,
                            BeneficiaryAccountIban, BeneficiaryBankNameAddress, BeneficiaryBankCity, BeneficiaryBankCountry,
                            BeneficiarySwiftCode, BeneficiarySortBsb, BeneficiaryNationality, BeneficiaryDob, BeneficiaryRelationship,
                            IntermediaryBankNameAddress, IntermediaryBankCity, IntermediaryBankCountry,
                            IntermediarySwiftCode, IntermediarySortBsb,
                            AccountTitle, AccountCurrency, AccountNumber, ChequeNumber, ChequeDated,
                            AuthorizedPersonName, AuthorizedPersonCnic,
                            CreatedDate, ModifiedDate
                        ) VALUES (
                            @ProfileName, @BankCode, @FormDate, @BranchNameCode,
                            @TransactionMode, @TransactionModeOther, @RemittingCurrency, @RemittingCurrencyOther,
                            @AmountInFigures, @AmountInWords, @PurposeOfRemittance, @PurposeOther,
                            @BeneficiaryName, @BeneficiaryContact, @BeneficiaryAddress, @BeneficiaryCity, @BeneficiaryCountry,
                            @BeneficiaryIdNumber, @BeneficiaryNtnRegistration,
                            @BeneficiaryAccountIban, @BeneficiaryBankNameAddress, @BeneficiaryBankCity, @BeneficiaryBankCountry,
                            @BeneficiarySwiftCode, @BeneficiarySortBsb, @BeneficiaryNationality, @BeneficiaryDob, @BeneficiaryRelationship,
                            @IntermediaryBankNameAddress, @IntermediaryBankCity, @IntermediaryBankCountry,
                            @IntermediarySwiftCode, @IntermediarySortBsb,
                            @AccountTitle, @AccountCurrency, @AccountNumber, @ChequeNumber, @ChequeDated,
                            @AuthorizedPersonName, @AuthorizedPersonCnic,
                            @CreatedDate, @ModifiedDate
                        )", con))
                    {
                        // Both dates are stored exactly as the caller left them on p, whereas
                        // Update stamps ModifiedDate itself before binding.
                        AddAllParameters(cmd, p);
                        cmd.ExecuteNonQuery();
                    }

                    // SQL Server Compact runs one statement per command, so the new key is fetched
                    // with a second command. @@IDENTITY reports the last identity generated on
                    // this connection, which is why it must run on the same open connection as the
                    // insert.
                    using (var cmd2 = new SqlCeCommand("SELECT @@IDENTITY", con))
                    {
                        var result = cmd2.ExecuteScalar();
                        // A null or DBNull result becomes 0, the same value a caught exception
                        // returns, so 0 always means no usable key.
                        return result != null && result != DBNull.Value ? Convert.ToInt32(result) : 0;
                    }
                }
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// Overwrites every listed column of the row whose Id is p.Id, leaving CreatedDate as
        /// stored, and returns true only when at least one row changed. A missing row and a caught
        /// exception both give false.
        /// </summary>
        public static bool Update(PayOrderProfile p)
        {
            try
            {
                using (var con = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SqlCeCommand(@"
                        UPDATE PayOrderProfiles SET
                            ProfileName = @ProfileName, BankCode = @BankCode,
                            FormDate = @FormDate, BranchNameCode = @BranchNameCode,
                            TransactionMode = @TransactionMode, TransactionModeOther = @TransactionModeOther,
                            RemittingCurrency = @RemittingCurrency, RemittingCurrencyOther = @RemittingCurrencyOther,
                            AmountInFigures = @AmountInFigures, AmountInWords = @AmountInWords,
                            PurposeOfRemittance = @PurposeOfRemittance, PurposeOther = @PurposeOther,
                            BeneficiaryName = @BeneficiaryName, BeneficiaryContact = @BeneficiaryContact,
                            BeneficiaryAddress = @BeneficiaryAddress, BeneficiaryCity = @BeneficiaryCity,
                            BeneficiaryCountry = @BeneficiaryCountry,
                            BeneficiaryIdNumber = @BeneficiaryIdNumber, BeneficiaryNtnRegistration = @BeneficiaryNtnRegistration,
                            BeneficiaryAccountIban = @BeneficiaryAccountIban, BeneficiaryBankNameAddress = @BeneficiaryBankNameAddress,
                            BeneficiaryBankCity = @BeneficiaryBankCity, BeneficiaryBankCountry = @BeneficiaryBankCountry,
                            BeneficiarySwiftCode = @BeneficiarySwiftCode, BeneficiarySortBsb = @BeneficiarySortBsb,
                            BeneficiaryNationality = @BeneficiaryNationality, BeneficiaryDob = @BeneficiaryDob,
                            BeneficiaryRelationship = @BeneficiaryRelationship,
                            IntermediaryBankNameAddress = @IntermediaryBankNameAddress, IntermediaryBankCity = @IntermediaryBankCity,
                            IntermediaryBankCountry = @IntermediaryBankCountry,
                            IntermediarySwiftCode = @IntermediarySwiftCode, IntermediarySortBsb = @IntermediarySortBsb,
                            AccountTitle = @AccountTitle, AccountCurrency = @AccountCurrency,
                            AccountNumber = @AccountNumber, ChequeNumber = @ChequeNumber, ChequeDated = @ChequeDated,
                            AuthorizedPersonName = @AuthorizedPersonName, AuthorizedPersonCnic = @AuthorizedPersonCnic,
                            ModifiedDate = @ModifiedDate
                        WHERE Id = @Id", con))
                    {
                        // The timestamp is set on p before the parameters are built so the stored
                        // ModifiedDate and the object agree. p keeps the new value even when the
                        // update then fails.
                        p.ModifiedDate = DateTime.Now;
                        AddAllParameters(cmd, p);
                        // @Id is added after the shared parameters because only the WHERE clause
                        // needs it.
                        cmd.Parameters.AddWithValue("@Id", p.Id);
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// An Id of 0 means the profile has never been stored, so it is inserted and the new Id (or
        /// 0 on failure) is returned. Otherwise the existing row is updated and p.Id returned, or 0
        /// when the update fails.
        /// </summary>
        public static int Save(PayOrderProfile p)
        {
            if (p.Id == 0)
                return Insert(p);
            // A failed update, or one whose row no longer exists, returns 0 as a failed insert does.
            return Update(p) ? p.Id : 0;
        }

        /// <summary>
        /// Removes the row with this Id and returns true only when a row was deleted; no matching
        /// row or a caught exception gives false.
        /// </summary>
        public static bool Delete(int id)
        {
            try
            {
                using (var con = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SqlCeCommand("DELETE FROM PayOrderProfiles WHERE Id = @Id", con))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Binds the named placeholders used by Insert and Update from p's properties. Null strings
        /// become "", except BankCode, TransactionMode and RemittingCurrency, which fall back to
        /// "MZ", "PO" and "PKR", so a profile saved with those unset is stored with them. Adding a
        /// column means adding a line here, the placeholder in both SQL strings and a line in
        /// MapFromReader.
        /// </summary>
        private static void AddAllParameters(SqlCeCommand cmd, PayOrderProfile p)
        {
            cmd.Parameters.AddWithValue("@ProfileName", p.ProfileName ?? "");
            cmd.Parameters.AddWithValue("@BankCode", p.BankCode ?? "MZ");
            cmd.Parameters.AddWithValue("@FormDate", p.FormDate ?? "");
            cmd.Parameters.AddWithValue("@BranchNameCode", p.BranchNameCode ?? "");
            cmd.Parameters.AddWithValue("@TransactionMode", p.TransactionMode ?? "PO");
            cmd.Parameters.AddWithValue("@TransactionModeOther", p.TransactionModeOther ?? "");
            cmd.Parameters.AddWithValue("@RemittingCurrency", p.RemittingCurrency ?? "PKR");
            cmd.Parameters.AddWithValue("@RemittingCurrencyOther", p.RemittingCurrencyOther ?? "");
            cmd.Parameters.AddWithValue("@AmountInFigures", p.AmountInFigures ?? "");
            cmd.Parameters.AddWithValue("@AmountInWords", p.AmountInWords ?? "");
            cmd.Parameters.AddWithValue("@PurposeOfRemittance", p.PurposeOfRemittance ?? "");
            cmd.Parameters.AddWithValue("@PurposeOther", p.PurposeOther ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryName", p.BeneficiaryName ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryContact", p.BeneficiaryContact ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryAddress", p.BeneficiaryAddress ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryCity", p.BeneficiaryCity ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryCountry", p.BeneficiaryCountry ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryIdNumber", p.BeneficiaryIdNumber ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryNtnRegistration", p.BeneficiaryNtnRegistration ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryAccountIban", p.BeneficiaryAccountIban ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryBankNameAddress", p.BeneficiaryBankNameAddress ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryBankCity", p.BeneficiaryBankCity ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryBankCountry", p.BeneficiaryBankCountry ?? "");
            cmd.Parameters.AddWithValue("@BeneficiarySwiftCode", p.BeneficiarySwiftCode ?? "");
            cmd.Parameters.AddWithValue("@BeneficiarySortBsb", p.BeneficiarySortBsb ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryNationality", p.BeneficiaryNationality ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryDob", p.BeneficiaryDob ?? "");
            cmd.Parameters.AddWithValue("@BeneficiaryRelationship", p.BeneficiaryRelationship ?? "");
            cmd.Parameters.AddWithValue("@IntermediaryBankNameAddress", p.IntermediaryBankNameAddress ?? "");
            cmd.Parameters.AddWithValue("@IntermediaryBankCity", p.IntermediaryBankCity ?? "");
            cmd.Parameters.AddWithValue("@IntermediaryBankCountry", p.IntermediaryBankCountry ?? "");
            cmd.Parameters.AddWithValue("@IntermediarySwiftCode", p.IntermediarySwiftCode ?? "");
            cmd.Parameters.AddWithValue("@IntermediarySortBsb", p.IntermediarySortBsb ?? "");
            cmd.Parameters.AddWithValue("@AccountTitle", p.AccountTitle ?? "");
            cmd.Parameters.AddWithValue("@AccountCurrency", p.AccountCurrency ?? "");
            cmd.Parameters.AddWithValue("@AccountNumber", p.AccountNumber ?? "");
            cmd.Parameters.AddWithValue("@ChequeNumber", p.ChequeNumber ?? "");
            cmd.Parameters.AddWithValue("@ChequeDated", p.ChequeDated ?? "");
            cmd.Parameters.AddWithValue("@AuthorizedPersonName", p.AuthorizedPersonName ?? "");
            cmd.Parameters.AddWithValue("@AuthorizedPersonCnic", p.AuthorizedPersonCnic ?? "");
            // The two dates are passed as they are, with no substitution.
            cmd.Parameters.AddWithValue("@CreatedDate", p.CreatedDate);
            cmd.Parameters.AddWithValue("@ModifiedDate", p.ModifiedDate);
        }

        /// <summary>
        /// Builds a profile from the reader's current row by column name, so the column order
        /// returned by SELECT * does not matter, but each named column must exist. An exception
        /// raised here is caught by the calling GetAll or GetById.
        /// </summary>
        private static PayOrderProfile MapFromReader(SqlCeDataReader reader)
        {
            // Every text column is read through ToString, so the object holds strings whatever the
            // column type, and the ?? fallbacks mirror the defaults in AddAllParameters. A NULL
            // CreatedDate or ModifiedDate is filled with the current time when the row is read, so
            // two reads of the same row can give different dates.
            return new PayOrderProfile
            {
                Id = Convert.ToInt32(reader["Id"]),
                ProfileName = reader["ProfileName"]?.ToString() ?? "",
                BankCode = reader["BankCode"]?.ToString() ?? "MZ",
                FormDate = reader["FormDate"]?.ToString() ?? "",
                BranchNameCode = reader["BranchNameCode"]?.ToString() ?? "",
                TransactionMode = reader["TransactionMode"]?.ToString() ?? "PO",
                TransactionModeOther = reader["TransactionModeOther"]?.ToString() ?? "",
                RemittingCurrency = reader["RemittingCurrency"]?.ToString() ?? "PKR",
                RemittingCurrencyOther = reader["RemittingCurrencyOther"]?.ToString() ?? "",
                AmountInFigures = reader["AmountInFigures"]?.ToString() ?? "",
                AmountInWords = reader["AmountInWords"]?.ToString() ?? "",
                PurposeOfRemittance = reader["PurposeOfRemittance"]?.ToString() ?? "",
                PurposeOther = reader["PurposeOther"]?.ToString() ?? "",
                BeneficiaryName = reader["BeneficiaryName"]?.ToString() ?? "",
                BeneficiaryContact = reader["BeneficiaryContact"]?.ToString() ?? "",
                BeneficiaryAddress = reader["BeneficiaryAddress"]?.ToString() ?? "",
                BeneficiaryCity = reader["BeneficiaryCity"]?.ToString() ?? "",
                BeneficiaryCountry = reader["BeneficiaryCountry"]?.ToString() ?? "",
                BeneficiaryIdNumber = reader["BeneficiaryIdNumber"]?.ToString() ?? "",
                BeneficiaryNtnRegistration = reader["BeneficiaryNtnRegistration"]?.ToString() ?? "",
                BeneficiaryAccountIban = reader["BeneficiaryAccountIban"]?.ToString() ?? "",
                BeneficiaryBankNameAddress = reader["BeneficiaryBankNameAddress"]?.ToString() ?? "",
                BeneficiaryBankCity = reader["BeneficiaryBankCity"]?.ToString() ?? "",
                BeneficiaryBankCountry = reader["BeneficiaryBankCountry"]?.ToString() ?? "",
                BeneficiarySwiftCode = reader["BeneficiarySwiftCode"]?.ToString() ?? "",
                BeneficiarySortBsb = reader["BeneficiarySortBsb"]?.ToString() ?? "",
                BeneficiaryNationality = reader["BeneficiaryNationality"]?.ToString() ?? "",
                BeneficiaryDob = reader["BeneficiaryDob"]?.ToString() ?? "",
                BeneficiaryRelationship = reader["BeneficiaryRelationship"]?.ToString() ?? "",
                IntermediaryBankNameAddress = reader["IntermediaryBankNameAddress"]?.ToString() ?? "",
                IntermediaryBankCity = reader["IntermediaryBankCity"]?.ToString() ?? "",
                IntermediaryBankCountry = reader["IntermediaryBankCountry"]?.ToString() ?? "",
                IntermediarySwiftCode = reader["IntermediarySwiftCode"]?.ToString() ?? "",
                IntermediarySortBsb = reader["IntermediarySortBsb"]?.ToString() ?? "",
                AccountTitle = reader["AccountTitle"]?.ToString() ?? "",
                AccountCurrency = reader["AccountCurrency"]?.ToString() ?? "",
                AccountNumber = reader["AccountNumber"]?.ToString() ?? "",
                ChequeNumber = reader["ChequeNumber"]?.ToString() ?? "",
                ChequeDated = reader["ChequeDated"]?.ToString() ?? "",
                AuthorizedPersonName = reader["AuthorizedPersonName"]?.ToString() ?? "",
                AuthorizedPersonCnic = reader["AuthorizedPersonCnic"]?.ToString() ?? "",
                CreatedDate = reader["CreatedDate"] != DBNull.Value ? Convert.ToDateTime(reader["CreatedDate"]) : DateTime.Now,
                ModifiedDate = reader["ModifiedDate"] != DBNull.Value ? Convert.ToDateTime(reader["ModifiedDate"]) : DateTime.Now,
            };
        }
    }
}
