namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents the user's choice when the local path of a tresor is lost.
    /// </summary>
    internal enum PathLostResult
    {
        /// <summary>
        /// DisconnectTresor is 0 and so the default choice.
        /// </summary>
        DisconnectTresor,
        ReconnectTresor,
        DoNothing
    }
}
