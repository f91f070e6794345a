/*
 * Fixed sizes, as doubles, for the main window and its export dongle menu.
 */
namespace LicenseManagerGUI.Helpers.ViewConverters
{
    public static class ViewConstants
    {
        public static readonly double MAIN_WINDOW_HEIGHT = 500;
        public static readonly double MAIN_WINDOW_WIDTH = 800;
        public static readonly double MAIN_WINDOW_EXPORT_DONGLE_MENU_WIDTH = 160;
    }
}
