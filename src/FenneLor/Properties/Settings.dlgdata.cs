namespace FenneLor.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>The bank display name MainForm preselects; set by DefaultBankForm.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultBank
        {
            get { return ((string)(this["DefaultBank"])); }
            set { this["DefaultBank"] = value; }
        }
    }
}
