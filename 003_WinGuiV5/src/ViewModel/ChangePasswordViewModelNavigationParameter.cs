using Zenlavo.AsyncApi;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Carries only the account email to the password-change screen.
    /// </summary>
    public class ChangePasswordViewModelNavigationParameter
    {
        public string Email { get; set; }
    }
}
