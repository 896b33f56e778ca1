namespace WinGuiV5.Services
{
    using WinGuiV5.Windows;

    /// <summary>
    /// Window service interface.
    /// </summary>
    public interface IWindowService
    {
        /// <summary>
        /// Gets or sets a value indicating whether MySize is loaded from a file.
        /// </summary>
        bool MySizeLoaded { get; set; }

        /// <summary>
        /// Extends the window size to additional shrinked size
        /// </summary>
        void ExtendToAdditionalShrinked();

        /// <summary>
        /// Corrects the window as needed.
        /// </summary>
        void FixWindowSizeAndLocation();

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="window">Window to handle.</param>
        void Initialize(WindowHost window);

        /// <summary>
        /// Resizes the window.
        /// </summary>
        /// <param name="page">Page name.</param>
        void Resize(string page, bool isEdxMode);

        /// <summary>
        /// Saves the user settings.
        /// </summary>
        void SaveUserSettings();

        /// <summary>
        /// Shows and activates the window.
        /// </summary>
        void ShowAndActivate();

        /// <summary>
        /// Gets the host of the window.
        /// </summary>
        /// <returns>Returns the <see cref="WindowHost"/> of the service.</returns>
        WindowHost GetHost();

        /// <summary>
        /// Opens the window.
        /// </summary>
        void OpenWindowFromSystray();
    }
}
