namespace WinGuiV5.ViewModel
{
    /// <summary>Represents the initial result during the deletion of a file</summary>
    internal enum DeleteOrTrashResult
    {
        /// <summary>Tells the <see cref="WinGuiV5.ViewModel.ContentRecentItemViewModel.ExecuteDeleteOrTrashOperation"/> that it should delete the file permanently</summary>
        Delete = 0,
        /// <summary>Tells the <see cref="WinGuiV5.ViewModel.ContentRecentItemViewModel.ExecuteDeleteOrTrashOperation"/> that it should move the file to the Trash</summary>
        Trash = 1,
        /// <summary>Tells the <see cref="WinGuiV5.ViewModel.ContentRecentItemViewModel.ExecuteDeleteOrTrashOperation"/> that the user cancelled the operation</summary>
        None = 2,
    }
}
