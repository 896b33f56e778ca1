/*
 * Tresor issue kinds; NoError is 0, the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum TresorIssueType
    {
        NoError,
        Generic,
        Network,
        PathLost
    }
}
