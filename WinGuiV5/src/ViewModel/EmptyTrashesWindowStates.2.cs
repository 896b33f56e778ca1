namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents the possible state of the empty trashes modal window
    /// </summary>
    public enum EmptyTrashesWindowStates
    {
        /// <summary>Represents the confirm state</summary>
        Confirm,
        /// <summary>Represents the progress state</summary>
        Progress,
        /// <summary>Represents the error state for readers</summary>
        ReaderError,
        /// <summary>Represents the generic error state</summary>
        GenericError
    }
}
