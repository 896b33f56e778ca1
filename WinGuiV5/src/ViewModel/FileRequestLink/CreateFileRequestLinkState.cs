/*
 * Lists the steps of the create-file-request-link flow, from setup to finished, emailing or error.
 */
namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum CreateFileRequestLinkState
    {
        SettingUp,
        PickingDestination,
        Creating,
        Finished,
        EmailLink,
        Error
    }
}
