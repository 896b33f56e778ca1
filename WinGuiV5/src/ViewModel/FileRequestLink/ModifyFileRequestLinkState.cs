/*
 * Names the two steps of editing a file request link.
 */
namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum ModifyFileRequestLinkState
    {
        SettingUp,
        PickingDestination
    }
}
