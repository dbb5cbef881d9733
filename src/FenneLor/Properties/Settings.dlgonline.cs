namespace FenneLor.Properties
{
    // Settings of the online dialogs (Feedback, SMSFORM, CurrencyConverterForm). The defaults are
    // the addresses of the stand-in server (stubs/Servers) on this machine.
    internal sealed partial class Settings
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string FeedbackSmtpHost
        {
            get { return ((string)(this["FeedbackSmtpHost"])); }
            set { this["FeedbackSmtpHost"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2525")]
        public int FeedbackSmtpPort
        {
            get { return ((int)(this["FeedbackSmtpPort"])); }
            set { this["FeedbackSmtpPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("feedback@127.0.0.1")]
        public string FeedbackRecipient
        {
            get { return ((string)(this["FeedbackRecipient"])); }
            set { this["FeedbackRecipient"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/sms")]
        public string SmsApiUrl
        {
            get { return ((string)(this["SmsApiUrl"])); }
            set { this["SmsApiUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sms@127.0.0.1")]
        public string SmsEmail
        {
            get { return ((string)(this["SmsEmail"])); }
            set { this["SmsEmail"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("stand-in")]
        public string SmsKey
        {
            get { return ((string)(this["SmsKey"])); }
            set { this["SmsKey"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FenneLor")]
        public string SmsMask
        {
            get { return ((string)(this["SmsMask"])); }
            set { this["SmsMask"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/rates")]
        public string CurrencyRatesUrl
        {
            get { return ((string)(this["CurrencyRatesUrl"])); }
            set { this["CurrencyRatesUrl"] = value; }
        }
    }
}
