/*
 * NoIssue shares value 0 with NoError, so a switch cannot list both as case labels.
 */
namespace WinGuiV5.ViewModel
{
    public enum TresorIssueType
    {
        NoError,
        Generic,
        Network,
        PathLost,
        AttentionNeeded,
        NoIssue = NoError
    }
}
