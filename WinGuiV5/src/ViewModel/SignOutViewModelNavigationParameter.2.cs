/*
 * Navigation payload with an email, the paths of synced tresors and a callback that runs logout
 * with a Logout mode and two strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    public class SignOutViewModelNavigationParameter
    {
        public string Email { get; set; }
        public List<string> SyncedTresorPathList { get; set; }
        public Func<Logout.Types.Mode, string, string, Task> LogoutAction { get; set; }
    }
}
