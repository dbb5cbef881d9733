namespace FenneLor.Classes
{
    /// <summary>
    /// The vendor's licence override mechanism: a code tied to a Machine ID that sets the offline
    /// grace days. It accepts no code here; every code answers 0 (not valid).
    /// </summary>
    public static class OfflineGraceOverride
    {
        public static int TryGetDays(string machineId, string code)
        {
            return 0;
        }
    }
}
