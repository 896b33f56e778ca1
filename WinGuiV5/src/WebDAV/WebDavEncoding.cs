namespace WinGuiV5.WebDAV
{
    /// <summary>
    /// Encoding of non-ASCII names the Windows WebDAV client uses: UTF-8 from Windows 10 1709,
    /// CESU-8 before (WebDavEncodingHelper).
    /// </summary>
    public enum WebDavEncoding
    {
        Utf8,
        Cesu8
    }
}
