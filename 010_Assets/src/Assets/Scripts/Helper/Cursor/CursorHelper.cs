namespace Assets.Scripts.Helper.Cursor
{
    /// <summary>
    /// Switches the mouse pointer between the hand shown over clickable items and the default arrow.
    /// </summary>
    public static class CursorHelper
    {
        public static bool IsMouseHand { get; private set; }

        public static void EnableMouseHand()
        {
            IsMouseHand = true;
            UnityEngine.Cursor.SetCursor(UnityEngine.Resources.Load<UnityEngine.Texture2D>("Cursors/Hand"), UnityEngine.Vector2.zero, UnityEngine.CursorMode.Auto);
        }

        public static void DisableMouseHand()
        {
            IsMouseHand = false;
            UnityEngine.Cursor.SetCursor(null, UnityEngine.Vector2.zero, UnityEngine.CursorMode.Auto);
        }
    }
}
