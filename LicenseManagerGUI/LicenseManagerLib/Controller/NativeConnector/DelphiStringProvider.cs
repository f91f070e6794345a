using LorraVik;

namespace LicenseManagerLib.Controller.NativeConnector
{
    /// <summary>A fixed string handed to DornezoLM.dll as IST_GETSTRING (as in SCStatistic).</summary>
    public class DelphiStringProvider : IST_GETSTRING
    {
        private readonly string content;

        public DelphiStringProvider(string val)
        {
            content = val;
        }

        public string GetString()
        {
            return content;
        }
    }
}
