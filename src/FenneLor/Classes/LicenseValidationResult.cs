namespace FenneLor.Classes
{
    /// <summary>
    /// The answer of LicenseManager.PerformFullBackgroundValidationAsync.
    /// </summary>
    public enum LicenseValidationResult
    {
        Valid,
        Invalid,
        Expired,
        Tampered,
        ActivationRequired,
        CancelledID,
        OtherError
    }
}
