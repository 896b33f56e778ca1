namespace WinGuiV5.ViewModel
{
    /// <summary>Represents an extend result for an extend request.</summary>
    internal enum ActivityExtendResult
    {
        /// <summary>Represents any extend result.</summary>
        Normal = 0,
        /// <summary>
        /// Error sits at 3 after the success outcomes; keep explicit values stable when extending.
        /// </summary>
        TresorCreated = 1,
        AlreadyAdded = 2,
        Error = 3,
    }
}
