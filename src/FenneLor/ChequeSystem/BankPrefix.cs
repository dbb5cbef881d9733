namespace FenneLor.ChequeSystem
{
    internal static class BankPrefix
    {
        /// <summary>
        /// The settings prefix (e.g. "MZ") of the selected bank, given as its display name
        /// ("Meezan Bank Limited."), the value of the bank list. Null for an unknown bank.
        /// </summary>
        public static string GetBankPrefix(string selectedBankName)
        {
            ChequeTemplate template = ChequeTemplateRegistry.GetByDisplayName(selectedBankName);
            return template == null ? null : template.SettingsPrefix;
        }
    }
}
