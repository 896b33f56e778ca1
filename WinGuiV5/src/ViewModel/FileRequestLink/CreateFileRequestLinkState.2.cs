/*
 * Names the steps and outcomes of creating a file request link.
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
