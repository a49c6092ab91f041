namespace DRALAVO.Mims.Common.License
{
    /// <summary>
    /// The runtime's own licence statuses, under their runtime values, and the outcomes of
    /// <see cref="ArcGISLicenseManager"/>.
    /// </summary>
    public enum ArcGISLicenseStatus
    {
        Invalid = Esri.ArcGISRuntime.LicenseStatus.Invalid,
        Expired = Esri.ArcGISRuntime.LicenseStatus.Expired,
        LoginRequired = Esri.ArcGISRuntime.LicenseStatus.LoginRequired,
        Valid = Esri.ArcGISRuntime.LicenseStatus.Valid,
        MissingConfiguration = 100,
        MissingRuntime,
        WrongUserLevel
    }
}
