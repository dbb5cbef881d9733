using System.Configuration;

namespace FenneLor.Properties
{
    /// <summary>
    /// Keys written by the print setup dialogs (DefaultPrinter, Form7, StyleForm, Tools.SetStampForm)
    /// and read by MainForm when it prints.
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>Empty means the system's default printer.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultPrinterName
        {
            get { return ((string)(this["DefaultPrinterName"])); }
            set { this["DefaultPrinterName"] = value; }
        }

        /// <summary>The four margins are in hundredths of an inch, as System.Drawing.Printing.Margins.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MarginLeft
        {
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

        /// <summary>
        /// Printed before and after the amount text (ChequeRenderer's "Not Over Rs. ..." line); empty
        /// prints the amount plainly.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AmountPrefix
        {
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

        /// <summary>Printed before the template's own cross text; empty prints that text alone.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CrossString
        {
            get { return ((string)(this["CrossString"])); }
            set { this["CrossString"] = value; }
        }

        /// <summary>
        /// The resolution (dots per inch) the stamp and signature images are printed at: a higher
        /// value prints the same image smaller.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public float StampResX
        {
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
    }
}
