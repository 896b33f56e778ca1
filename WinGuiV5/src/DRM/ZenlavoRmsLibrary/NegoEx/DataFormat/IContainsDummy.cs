namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// A message with padding bytes after its fields.
    /// </summary>
    public interface IContainsDummy
    {
        byte[] Dummy { get; set; }
    }
}
