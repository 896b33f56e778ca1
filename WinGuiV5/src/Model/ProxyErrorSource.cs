/*
 * Names the process that raised a proxy error, or None.
 */
namespace WinGuiV5.Model
{
    public enum ProxyErrorSource
    {
        LoginProcess,
        RegisterProcess,
        None
    }
}
