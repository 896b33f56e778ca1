/*
 * Declares window handling bound to a WindowHost that Initialize receives and GetHost returns. It
 * covers resizing by page name, fixing size and location, saving user settings, and showing and
 * activating the window. Callers may both read and write MySizeLoaded.
 */
using WinGuiV5.Windows;

namespace WinGuiV5.Services
{
    public interface IWindowService
    {
        bool MySizeLoaded { get; set; }

        void ExtendToAdditionalShrinked();

        void FixWindowSizeAndLocation();

        void Initialize(WindowHost window);

        void Resize(string page);

        void SaveUserSettings();

        void ShowAndActivate();

        WindowHost GetHost();
    }
}
