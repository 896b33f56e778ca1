namespace WinGuiV5.ShellCommunicator
{
    /// <summary>
    /// Represents the method that will handle message sent event from shell extension.
    /// </summary>
    /// <param name="sent">Is the message sent.</param>
    /// <param name="message">Message to sent.</param>
    public delegate void ShellMessageSentDelegate(bool sent, string message);
}
