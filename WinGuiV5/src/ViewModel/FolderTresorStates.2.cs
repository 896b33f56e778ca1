using System.Linq;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>Enumerates the different states of a path for the <see cref="FolderTresorService"/> to create a Tresor from</summary>
    /// <seealso cref="FolderTresorService.GetPathState"/>
    public enum FolderTresorStates
    {
        /// <summary>The path is correct and no other steps should be taken before creating the Tresor</summary>
        Correct,
        /// <summary>The path is already a Tresor path the action should only connect it</summary>
        ExistingTresor,
        /// <summary>The currently selected path has a sub path that is already a Tresor. This is not allowed by the current Zenlavo client </summary>
        ChildIsTresor,
        /// <summary>The currently selected path is a sub path of another Tresor. This is not allowed by the current Zenlavo client</summary>
        ParentIsTresor,
        /// <summary>The selected directory cannot be accessed by the user</summary>
        InaccessiblePath,
        /// <summary>The selected directory is a network drive</summary>
        NetworkPath,
        /// <summary>The selected directory is a mounted Tresor drive</summary>
        ZenlavoDrivePath,
    }
}
