/*
 * Names the metrics flows; UnspecifiedFlow is first, so default(MetricsFlow) equals it.
 */
namespace WinGuiV5.Utilities
{
    enum MetricsFlow
    {
        UnspecifiedFlow,
        LiveLinkFlow,
        LiveLinkRevokeFlow,
        InvitationLinkFlow,
        SyncThisFolderFlow
    }
}
