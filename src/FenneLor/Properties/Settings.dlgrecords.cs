namespace FenneLor.Properties
{
    /// <summary>
    /// Keys written by the print setup dialogs (DefaultPrinter, Form7, StyleForm, Tools.SetStampForm)
    /// and read by MainForm when it prints.
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>Empty means the system's default printer.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultPrinterName
        {
            get { return ((string)(this["DefaultPrinterName"])); }
            set { this["DefaultPrinterName"] = value; }
        }

        /// <summary>The four margins are in hundredths of an inch, as System.Drawing.Printing.Margins.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MarginLeft
        {
            get { return ((int)(this["MarginLeft"])); }
            set { this["MarginLeft"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MarginRight
        {
            get { return ((int)(this["MarginRight"])); }
            set { this["MarginRight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MarginTop
        {
            get { return ((int)(this["MarginTop"])); }
            set { this["MarginTop"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MarginBottom
        {
            get { return ((int)(this["MarginBottom"])); }
            set { this["MarginBottom"] = value; }
        }

        /// <summary>
        /// Printed before and after the amount text (ChequeRenderer's "Not Over Rs. ..." line); empty
        /// prints the amount plainly.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AmountPrefix
        {
            get { return ((string)(this["AmountPrefix"])); }
            set { this["AmountPrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AmountSuffix
        {
            get { return ((string)(this["AmountSuffix"])); }
            set { this["AmountSuffix"] = value; }
        }

        /// <summary>Printed before the template's own cross text; empty prints that text alone.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CrossString
        {
            get { return ((string)(this["CrossString"])); }
            set { this["CrossString"] = value; }
        }

        /// <summary>
        /// The resolution (dots per inch) the stamp and signature images are printed at: a higher
        /// value prints the same image smaller.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public float StampResX
        {
            get { return ((float)(this["StampResX"])); }
            set { this["StampResX"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public float StampResY
        {
            get { return ((float)(this["StampResY"])); }
            set { this["StampResY"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public float SignResX
        {
            get { return ((float)(this["SignResX"])); }
            set { this["SignResX"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public float SignResY
        {
            get { return ((float)(this["SignResY"])); }
            set { this["SignResY"] = value; }
        }
    }
}
