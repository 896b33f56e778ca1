namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// A NoOpFilter for the desktop.ini files Explorer writes into folders: their writes are
    /// kept here, not written to the tresor.
    /// </summary>
    public class DesktopIniNoOpFilter : NoOpFilter
    {
        public DesktopIniNoOpFilter(IWebDavFileSystem inner)
            : base(inner, @"(^|/)desktop\.ini$")
        {
        }
    }
}
