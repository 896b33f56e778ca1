namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// A message that names the authentication scheme it belongs to.
    /// </summary>
    public interface IContainsAuthScheme
    {
        AuthScheme AuthScheme { get; set; }
    }
}
