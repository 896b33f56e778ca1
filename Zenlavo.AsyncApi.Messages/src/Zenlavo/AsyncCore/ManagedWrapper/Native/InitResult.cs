namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    /// <summary>
    /// Values come from zenlavo_init; any value other than Success makes Init throw.
    /// </summary>
    public enum InitResult
    {
        Success = 0,
    }
}
