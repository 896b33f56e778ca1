/*
 * Read-only profile data for showing a user: first, last and full name, email, and the avatar text
 * with two SolidColorBrush values, which WPF bindings can use directly as fill or foreground.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WinGuiV5.Commands;
using WinGuiV5.Model;
using Zenlavo.AsyncApi;
using WinGui.Utilities.ApiWrappers;
using TrConfig = WinGuiV5.Commands.TrConfig;
using MessageBox = WinGuiV5.View.MessageBox;
using WinGuiV5.View.EncryptedLinks;
using Popup = WinGuiV5.Commands.Popup;
using WinGuiV5.View.Edx;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGui.Utilities.Localization;

namespace WinGuiV5.ViewModel
{
    public interface IProfileViewModel
    {
        string FirstName { get; }
        string LastName { get; }
        string Email { get; }
        string FullName { get; }
        string AvatarText { get; }
        SolidColorBrush AvatarColor { get; }
        SolidColorBrush AvatarTextColor { get; }
    }
}
