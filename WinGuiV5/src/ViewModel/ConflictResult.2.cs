/*
 * None is declared last (value 5), so default(ConflictResult) is KeepBoth, not None.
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
