namespace LicenseManagerGUI.Helpers.ViewConverters
{
    public static class RemainingConverter
    {
        /// <summary>
        /// The time a licence has left as shown beside the subscription link: "" (no end) reads
        /// "Unlimited", other texts ("12 days", "Expired") are shown as they are.
        /// </summary>
        public static string ConvertRemaining(string remaining)
        {
            return string.IsNullOrEmpty(remaining) ? "Unlimited" : remaining;
        }
    }
}
