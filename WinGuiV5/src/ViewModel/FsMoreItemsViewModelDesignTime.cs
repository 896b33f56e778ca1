/*
 * Design-time subclass in which every availability flag is true. The flags hide the base members
 * with new, so only code or bindings that resolve against this exact type see them; access through
 * a base-typed reference still reaches the base members.
 */
namespace WinGuiV5.ViewModel;

internal class FsMoreItemsViewModelDesignTime : FsMoreItemsViewModel
{
    public new bool IsOperationsAvailable => true;

    public new bool IsOnlyNormalItems => true;

    public new bool CanSelectiveSyncFolders => true;

    public new bool IsMoveAvailable => true;

    public new bool IsCopyAvailable => true;

    public new bool IsRestoreAvailable => true;

    public new bool IsDownloadAvailable => true;

    public new bool CanMoveToTrash => true;
}
