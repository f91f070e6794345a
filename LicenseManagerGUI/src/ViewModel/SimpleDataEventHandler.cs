namespace LicenseManagerGUI.ViewModel
{
    /// <summary>Opens a subscription's page: its id and whether to show it as expired.</summary>
    public delegate void SimpleDataEventHandler(int subscriptionId, bool needShowSubscriptionExpired);
}
