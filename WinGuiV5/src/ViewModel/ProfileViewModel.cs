/*
 * Exposes name, email and avatar data for a UserspaceState that may be null, which is the
 * constructor's default. With no state, every text property returns an empty string, and the
 * avatar color and letters are then computed from empty strings. Values are derived on every read
 * and raise no change notifications.
 */
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Properties;
using Task = System.Threading.Tasks.Task;

namespace WinGuiV5.ViewModel
{
    public class ProfileViewModel : ViewModelBase
    {
        private readonly UserspaceState userState;

        public ProfileViewModel(UserspaceState userState = null)
        {
            this.userState = userState;
        }

        public string FirstName => this.userState?.FirstName ?? "";
        public string LastName => this.userState?.LastName ?? "";
        public string Email => this.userState?.Email ?? "";

        public string FullName
        {
            get => this.userState?.GetDisplayName() ?? "";
        }

        public SolidColorBrush AvatarColor => new SolidColorBrush(CommonUtils.GetColorFromEmail(this.Email));

        public string AvatarText => CommonUtils.GetLettersFromNameAndEmail(this.FirstName, this.LastName, this.Email);
    }
}
