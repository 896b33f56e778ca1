namespace WinGuiV5.ShellCommunicator
{
    /// <summary>
    /// Represents the method that will handle message received event from shell extension.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="message">Received message.</param>
    public delegate void ShellMessageReceivedDelegate(object sender, string message);
}
