namespace LicenseManagerGUI.Model.Filter
{
    /// <summary>The filters of the licence list's filter menu.</summary>
    public enum FilterType
    {
        TelbeRa,
        Postprocessors,
        Machines,
        Other,
        Trial,
        Commercial,
        Education,
        Software,
        Dongle,
        Account,
        Netlock,
        OnlyMy,
        NotActivated,
        Unchecked,
        Invalid,
        Expired
    }
}
