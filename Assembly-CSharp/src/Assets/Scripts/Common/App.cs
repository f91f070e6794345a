namespace Assets.Scripts.Common
{
    /// <summary>
    /// The CAM program this application builds machine schemes for (the name and version its install folder carries).
    /// </summary>
    public static class App
    {
        public const string Name = "TelbeRa";
        public const int Version = 16;
    }
}
