namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// A NegoEx message that can be written back to its wire form.
    /// </summary>
    public interface IMessage
    {
        byte[] ToBytes();
    }
}
