namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// The message type field of a NegoEx message header, read and written as a uint.
    /// </summary>
    public enum MessageType : uint
    {
    }
}
