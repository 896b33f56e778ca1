/*
 * Fixed value sets for live link metrics: link kind, special tresor kind, email route, tracking
 * level and allow-list kind.
 */
namespace WinGuiV5.Metrics.LiveLink.Enums
{
    // Analytics values of the live link metrics (LiveLinkMetrics); written by name and lowercased by MetricBase2.Log.

    public enum LiveLinkType
    {
        /// <summary>
        /// Without an Unset member, an unassigned value of this type reads File.
        /// </summary>
        File,
        Folder,
        TresorLink
    }

    /// <summary>
    /// Unset comes first, so it is the default (0) of this and the next two enums.
    /// </summary>
    public enum SpecialTresorType
    {
        Unset,
        NotSpecial,
        CameraUploads,
        Default,
        OtherUploads,
        Root,
        EncryptedEmails,
        TemporaryUploads,
        EdxRoot
    }

    public enum EmailProvider
    {
        Unset,
        DefaultApp,
        Gmail,
        Owa,
        Paste,
        DoNotSend
    }

    public enum TrackingState
    {
        Unset,
        Off,
        Minimal,
        Detailed,
        Verified
    }

    public enum AllowListType
    {
        LiveLinkCreator,
        OnlyAllowed,
        IndividualEmailsAndSubscription
    }
}
