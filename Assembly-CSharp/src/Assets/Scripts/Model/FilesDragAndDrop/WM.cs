namespace Assets.Scripts.Model.FilesDragAndDrop
{
    /// <summary>
    /// Window message ids the drop hook reads from the message structures.
    /// </summary>
    public enum WM : uint
    {
        NULL = 0x0000,
        DROPFILES = 0x0233,
    }
}
