/*
 * Subclass of the move/copy view model whose constructor adds two sample conflicting folders, both
 * in tresorName1.
 */
namespace WinGuiV5.ViewModel
{
    public class MoveCopyViewModelDesignTime : MoveCopyViewModel
    {
        public MoveCopyViewModelDesignTime()
        {
            ConflictingFiles.Add(new ConflictingFileViewModel("fa/almafa", isFolder: true, "tresorName1"));
            ConflictingFiles.Add(new ConflictingFileViewModel("fa/kortefa", isFolder: true, "tresorName1"));
        }
    }
}
