// Stand-in for the COM interop type of the host CAM program's native InpCoreUI.dll (namespace
// PritaRex.STInpCoreUI): the UI application object that InpCore gets from
// InitInpCoreUIApplication. Only the members InpCore calls.
using PritaRex.STCustomPropTypes;

namespace PritaRex.STInpCoreUI
{
    public interface IST_InpCoreUIApplication
    {
        void Run();
        void Terminate();
        /// <summary> Shows the property tree under the iterator in an inspector window </summary>
        void ShowPropInspector(string WinCaption, IST_CustomPropIterator PropIterator);
    }
}
