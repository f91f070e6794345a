namespace LicenseManagerLib.Model.Subscription
{
    /// <summary>
    /// Nothing here ties OrderKey to OrderID; both hold whatever the caller sets.
    /// </summary>
    public class LastOrder
    {
        public int OrderID { get; set; }
        public string OrderKey { get; set; }
    }
}
