/*
 * Conflict choices; None is last, not 0, so default(ConflictResult) is KeepBoth.
 */
namespace WinGuiV5.ViewModel
{
    public enum ConflictResult
    {
        KeepBoth,
        Overwrite,
        Skip,
        MergeFolders,
        ResolveConflicts,
        None
    }
}
