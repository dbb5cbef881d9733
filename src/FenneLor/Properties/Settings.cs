/*
 * Holds the program's persisted user settings on ApplicationSettingsBase. Fixed keys for the
 * licence, program options, batch printing, stamp and signature images, print setup and the online
 * dialogs are declared as typed properties. The per-bank layout keys are built at run time
 * instead: the constructor pairs each bank prefix with each suffix list and registers one
 * SettingsProperty per pair, reusing the provider of the declared LK property so that all keys are
 * loaded and saved together. Default hands out one instance built during static initialization, so
 * the bank keys exist before any caller reads them. A SettingsSaving handler reassigns every
 * loaded value just before each save.
 */
using System;
using System.Configuration;

namespace FenneLor.Properties
{
    /// <summary>
    /// The program's user settings. Keys read by name are properties; the per-bank keys
    /// (bank prefix + suffix, e.g. "MZ_Flip_X") are registered in the constructor from the
    /// lists below and read through the indexer. A key that is not defined throws.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        // The settings prefixes of the 25 banks, in the order of MainForm.GetBankPrefix(int).
        private static readonly string[] BankPrefixes =
        {
            "MZ", "BAHL", "HMB", "AKBL", "UBL", "FBL", "HBL", "SCB", "MCB", "SBL", "SONERI", "BI", "FBLSOL",
            "BAFL", "DIB", "HBLF", "ABL", "JS", "SILK", "BOP", "SINDH", "NBP", "ABPL", "TMB", "TTG"
        };

        // Offsets and spacings (mm, or a count of spaces), the flip-print offsets and the font style.
        private static readonly string[] IntSuffixes =
        {
            "_X", "_Y", "_TrayX", "_TrayY", "_DateX", "_DateY", "_PayeeX", "_PayeeY", "_WordsX", "_WordsY",
            "_FiguresX", "_FiguresY", "_CrossX", "_CrossY", "_APX", "_APY", "_CashClearingX", "_CashClearingY",
            "_NotOverX", "_NotOverY", "_StampX", "_StampY", "_SignX", "_SignY", "_DayX", "_DayY", "_MonthX",
            "_MonthY", "_YearX", "_YearY", "_Day_Spacing", "_Month_Spacing", "_Year_Spacing",
            "_counterDateX", "_counterDateY", "_counterPayeeX", "_counterPayeeY", "_counterAmountX",
            "_counterAmountY", "_counterRemarksX", "_counterRemarksY", "_Flip_X", "_Flip_Y", "_FontStyle"
        };

        /// <summary>
        /// Each bool suffix becomes a key defaulting to False. Per bank this adds 44 int keys, 3
        /// bool keys and the 3 font keys, 50 in all, so the 25 prefixes register 1250 keys; e.g.
        /// "SBL" + "_AdvDateEnabled" gives "SBL_AdvDateEnabled".
        /// </summary>
        private static readonly string[] BoolSuffixes = { "_UseMigrated", "_ACPayee_Rotate", "_AdvDateEnabled" };

        // Declared after the lists above: static fields are set in order, and the constructor reads them.
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same object on every call, so a value set through Default is seen by every
        /// later reader of Default and is written by its Save. The cast succeeds because
        /// Synchronized hands back the instance it was given, marked as synchronized.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Runs once for Default during static initialization; an exception here surfaces as a
        /// TypeInitializationException on the first use of Settings.
        /// </summary>
        public Settings()
        {
            // The base class has already built entries for the declared properties from their
            // attributes, so LK's entry exists here and its provider, the same one every declared
            // key uses, is shared with the bank keys. This line therefore depends on LK staying a
            // declared property.
            SettingsProvider provider = Properties["LK"].Provider;
            // Bank keys are the plain concatenation of prefix and suffix with no separator added,
            // since every suffix already begins with an underscore; "MZ" + "_Flip_X" gives
            // "MZ_Flip_X".
            foreach (string p in BankPrefixes)
            {
                // The int defaults are the text "0", converted to int when first read because
                // AddBankSetting serializes as String; a bank that was never calibrated therefore
                // reads zero for each offset, spacing and font style.
                foreach (string s in IntSuffixes) AddBankSetting(p + s, typeof(int), "0", provider);
                foreach (string s in BoolSuffixes) AddBankSetting(p + s, typeof(bool), "False", provider);
                // Each bank gets both a separate name and size and a combined Font key; nothing
                // here keeps them in step, so whichever one a caller writes must be the one it
                // later reads.
                AddBankSetting(p + "_FontName", typeof(string), "Arial", provider);
                AddBankSetting(p + "_FontSize", typeof(float), "12", provider);
                // "Arial, 12pt" is converted to a System.Drawing.Font by that type's string
                // converter when the value is first read.
                AddBankSetting(p + "_Font", typeof(System.Drawing.Font), "Arial, 12pt", provider);
            }
            // Mono's LocalFileSettingsProvider writes a value still at its default as empty, which
            // reads back as "", 0 or false; setting each value to itself makes it write the value.
            SettingsSaving += (sender, e) =>
            {
                // Runs on every Save before the provider writes. Assigning PropertyValue marks
                // each entry as changed, and it covers every value in PropertyValues, declared
                // keys as well as bank keys.
                foreach (SettingsPropertyValue value in PropertyValues) value.PropertyValue = value.PropertyValue;
            };
        }

        /// <summary>
        /// Builds one dynamic key. SerializeAs String makes the default text and the stored text go
        /// through the type's string converter, the same way the declared properties with
        /// DefaultSettingValue are read.
        /// </summary>
        private void AddBankSetting(string name, Type type, string defaultValue, SettingsProvider provider)
        {
            var property = new SettingsProperty(name)
            {
                PropertyType = type,
                DefaultValue = defaultValue,
                Provider = provider,
                SerializeAs = SettingsSerializeAs.String
            };
            // Marks the key as per-user like the declared properties; application-scoped settings
            // cannot be written at run time, so Save would skip a bank key without this attribute.
            property.Attributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
            // The collection rejects a name it already holds, so a suffix repeated in one list, or
            // a bank key that matches a declared property, throws here and Default can never be
            // built.
            Properties.Add(property);
        }

        // ==================== Licence ====================

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LK
        {
            // The indexer key must match the property name exactly, because the base class names
            // each entry after its declared property; a mismatched key throws
            // SettingsPropertyNotFoundException. The same rule holds for every property below.
            get { return ((string)(this["LK"])); }
            set { this["LK"] = value; }
        }

        // Last successful online check; a year of 2000 or earlier means "never".
        [UserScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime LVD
        {
            // The default text parses to 1 January 2000, which falls inside the "never" range
            // given above, so a fresh user store counts as never validated online.
            get { return ((DateTime)(this["LVD"])); }
            set { this["LVD"] = value; }
        }

        // Last known good network time.
        [UserScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime LKGT
        {
            // Shares the same default, so before any network time is stored this reads as the year
            // 2000.
            get { return ((DateTime)(this["LKGT"])); }
            set { this["LKGT"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("14")]
        public int OfflineGraceDays
        {
            // Counted in days and defaults to 14; the value is a plain int, and nothing here
            // rejects zero or a negative number.
            get { return ((int)(this["OfflineGraceDays"])); }
            set { this["OfflineGraceDays"] = value; }
        }

        // ==================== Program ====================

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LoggedInUser
        {
            get { return ((string)(this["LoggedInUser"])); }
            set { this["LoggedInUser"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsFirstRun
        {
            // Defaults to True, so a new user store reads True until something sets it to False
            // and calls Save.
            get { return ((bool)(this["IsFirstRun"])); }
            set { this["IsFirstRun"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ClearUIAfterPrint
        {
            get { return ((bool)(this["ClearUIAfterPrint"])); }
            set { this["ClearUIAfterPrint"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool BatchFastEntryEnter
        {
            get { return ((bool)(this["BatchFastEntryEnter"])); }
            set { this["BatchFastEntryEnter"] = value; }
        }

        // Read by MainForm.NumberToWords.
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool locale
        {
            get { return ((bool)(this["locale"])); }
            set { this["locale"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool saveCheckBoxChecked
        {
            get { return ((bool)(this["saveCheckBoxChecked"])); }
            set { this["saveCheckBoxChecked"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PaisasCheckBoxChecked
        {
            get { return ((bool)(this["PaisasCheckBoxChecked"])); }
            set { this["PaisasCheckBoxChecked"] = value; }
        }

        // ==================== Batch printing ====================

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DoNotAsk
        {
            get { return ((bool)(this["DoNotAsk"])); }
            set { this["DoNotAsk"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Btn_No
        {
            get { return ((bool)(this["Btn_No"])); }
            set { this["Btn_No"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool BatchAdvanceStartForStamp
        {
            get { return ((bool)(this["BatchAdvanceStartForStamp"])); }
            set { this["BatchAdvanceStartForStamp"] = value; }
        }

        /// <summary>
        /// Holds a file path as plain text; nothing here checks that the file still exists when the
        /// path is read back.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string BatchAdvanceExcelPath
        {
            get { return ((string)(this["BatchAdvanceExcelPath"])); }
            set { this["BatchAdvanceExcelPath"] = value; }
        }

        // ==================== Stamp and signature images (file paths) ====================

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedStamp
        {
            get { return ((string)(this["SelectedStamp"])); }
            set { this["SelectedStamp"] = value; }
        }

        /// <summary>
        /// The three stamp slots are independent strings, and an empty string is their default.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string StampPath1
        {
            get { return ((string)(this["StampPath1"])); }
            set { this["StampPath1"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string StampPath2
        {
            get { return ((string)(this["StampPath2"])); }
            set { this["StampPath2"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string StampPath3
        {
            get { return ((string)(this["StampPath3"])); }
            set { this["StampPath3"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Stamp1Selected
        {
            // The three Selected flags are separate bools; the settings class does not stop more
            // than one, or none, from being true at once.
            get { return ((bool)(this["Stamp1Selected"])); }
            set { this["Stamp1Selected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Stamp2Selected
        {
            get { return ((bool)(this["Stamp2Selected"])); }
            set { this["Stamp2Selected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Stamp3Selected
        {
            get { return ((bool)(this["Stamp3Selected"])); }
            set { this["Stamp3Selected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedSign
        {
            get { return ((string)(this["SelectedSign"])); }
            set { this["SelectedSign"] = value; }
        }

        /// <summary>
        /// The signature slots mirror the stamp slots: three paths, three separate selection flags
        /// and a SelectedSign string.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SignPath1
        {
            get { return ((string)(this["SignPath1"])); }
            set { this["SignPath1"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SignPath2
        {
            get { return ((string)(this["SignPath2"])); }
            set { this["SignPath2"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SignPath3
        {
            get { return ((string)(this["SignPath3"])); }
            set { this["SignPath3"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Sign1Selected
        {
            get { return ((bool)(this["Sign1Selected"])); }
            set { this["Sign1Selected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Sign2Selected
        {
            get { return ((bool)(this["Sign2Selected"])); }
            set { this["Sign2Selected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Sign3Selected
        {
            get { return ((bool)(this["Sign3Selected"])); }
            set { this["Sign3Selected"] = value; }
        }

        // ==================== Default bank ====================

        // The bank display name MainForm preselects; set by DefaultBankForm.
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultBank
        {
            // Stores the bank's display name rather than its settings prefix; an empty string, the
            // default, means no bank is preselected.
            get { return ((string)(this["DefaultBank"])); }
            set { this["DefaultBank"] = value; }
        }

        // ==================== Print setup ====================
        // Keys written by the print setup dialogs (DefaultPrinter, Form7, StyleForm, Tools.SetStampForm)
        // and read by MainForm when it prints.

        // Empty means the system's default printer.
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultPrinterName
        {
            get { return ((string)(this["DefaultPrinterName"])); }
            set { this["DefaultPrinterName"] = value; }
        }

        // The four margins are in hundredths of an inch, as System.Drawing.Printing.Margins.
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MarginLeft
        {
            // Example: a value of 50 is half an inch. The default of 0 on all four sides means no
            // margin at all.
            get { return ((int)(this["MarginLeft"])); }
            set { this["MarginLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MarginRight
        {
            get { return ((int)(this["MarginRight"])); }
            set { this["MarginRight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MarginTop
        {
            get { return ((int)(this["MarginTop"])); }
            set { this["MarginTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MarginBottom
        {
            get { return ((int)(this["MarginBottom"])); }
            set { this["MarginBottom"] = value; }
        }

        // Printed before and after the amount text (ChequeRenderer's "Not Over Rs. ..." line); empty
        // prints the amount plainly.
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AmountPrefix
        {
            // Example: with the prefix "Rs. " and the suffix "/-", an amount of 5000 prints as
            // "Rs. 5000/-".
            get { return ((string)(this["AmountPrefix"])); }
            set { this["AmountPrefix"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AmountSuffix
        {
            get { return ((string)(this["AmountSuffix"])); }
            set { this["AmountSuffix"] = value; }
        }

        // Printed before the template's own cross text; empty prints that text alone.
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CrossString
        {
            get { return ((string)(this["CrossString"])); }
            set { this["CrossString"] = value; }
        }

        // The resolution (dots per inch) the stamp and signature images are printed at: a higher
        // value prints the same image smaller.
        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public float StampResX
        {
            // The printed size is the pixel count divided by this value: a 600-pixel-wide stamp
            // prints 2 inches wide at 300 and 1 inch wide at 600. The X and Y values are separate,
            // so setting them to different values stretches the image.
            get { return ((float)(this["StampResX"])); }
            set { this["StampResX"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public float StampResY
        {
            get { return ((float)(this["StampResY"])); }
            set { this["StampResY"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public float SignResX
        {
            // The signature has its own pair of resolutions, so it can be scaled independently of
            // the stamp.
            get { return ((float)(this["SignResX"])); }
            set { this["SignResX"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public float SignResY
        {
            get { return ((float)(this["SignResY"])); }
            set { this["SignResY"] = value; }
        }

        // ==================== Online dialogs ====================
        // Settings of the online dialogs (Feedback, SMSFORM, CurrencyConverterForm). The defaults are
        // the addresses of the stand-in server (stubs/Servers) on this machine.

        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string FeedbackSmtpHost
        {
            get { return ((string)(this["FeedbackSmtpHost"])); }
            set { this["FeedbackSmtpHost"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2525")]
        public int FeedbackSmtpPort
        {
            // Stored as an int, so the default text is converted on first read and any stored
            // value must fit an int.
            get { return ((int)(this["FeedbackSmtpPort"])); }
            set { this["FeedbackSmtpPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("feedback@127.0.0.1")]
        public string FeedbackRecipient
        {
            get { return ((string)(this["FeedbackRecipient"])); }
            set { this["FeedbackRecipient"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8765/sms")]
        public string SmsApiUrl
        {
            // Read as a plain string, with no URL validation in this class.
            get { return ((string)(this["SmsApiUrl"])); }
            set { this["SmsApiUrl"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("sms@127.0.0.1")]
        public string SmsEmail
        {
            get { return ((string)(this["SmsEmail"])); }
            set { this["SmsEmail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("stand-in")]
        public string SmsKey
        {
            get { return ((string)(this["SmsKey"])); }
            set { this["SmsKey"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("FenneLor")]
        public string SmsMask
        {
            // A plain string with a non-empty default, used as the SMS sender text.
            get { return ((string)(this["SmsMask"])); }
            set { this["SmsMask"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8765/rates")]
        public string CurrencyRatesUrl
        {
            // Like the other online settings, it is user-scoped, so each user can point the dialog
            // at a different address.
            get { return ((string)(this["CurrencyRatesUrl"])); }
            set { this["CurrencyRatesUrl"] = value; }
        }
    }
}
