namespace WinGuiV5.Services.Drive
{
    /// <summary>
    /// cbfs progress service to update the UI from the CBFS DLL.
    /// </summary>
    public interface ICbfsProgressService
    {
        /// <summary>
        /// Initialize the service and start monitoring (singleton).
        /// </summary>
        void Initialize();
    }
}
