namespace WinGuiV5.Model
{
    /// <summary>
    /// Office rights management (RMS) state of the signed-in user, as the left-out RmsModel keeps it.
    /// Only the type is named by the built input parameters; its members serve left-out callers only.
    /// </summary>
    public interface IRmsModel
    {
    }
}
