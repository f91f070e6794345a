namespace Assets.Scripts.Helper.Cursor
{
    /// <summary>
    /// Switches the mouse pointer between the hand shown over clickable items and the default arrow.
    /// </summary>
    public static class CursorHelper
    {
        public static void EnableMouseHand()
        {
            UnityEngine.Cursor.SetCursor(UnityEngine.Resources.Load<UnityEngine.Texture2D>("Cursors/Hand"), UnityEngine.Vector2.zero, UnityEngine.CursorMode.Auto);
        }

        public static void DisableMouseHand()
        {
            UnityEngine.Cursor.SetCursor(null, UnityEngine.Vector2.zero, UnityEngine.CursorMode.Auto);
        }
    }
}
