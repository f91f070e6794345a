/*
 * Wraps a fixed string as an IST_GETSTRING so it can be passed to the native library.
 */
using LorraVik;


namespace SCStatistic.Controller.NativeConnector
{
    public class DelphiStringProvider : IST_GETSTRING
    {
        //потокобезопасный метод
        #region [Constructor]
        readonly string content = "";
        public DelphiStringProvider(string val) => content = val;
        #endregion

        public string GetString()
        {
            return content;
        }
    }
}
