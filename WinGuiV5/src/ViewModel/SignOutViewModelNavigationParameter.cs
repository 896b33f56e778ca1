/*
 * Sign-out navigation data: the email, the synced tresor paths, the metrics source, and a callback
 * that performs the logout given a Logout mode, two strings and a MetricsSource.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class SignOutViewModelNavigationParameter
    {
        public string Email { get; set; }
        public List<string> SyncedTresorPathList { get; set; }
        public MetricsSource MetricsSource { get; set; }
        public Func<Logout.Types.Mode, string, string, MetricsSource, Task> LogoutAction { get; set; }
    }
}
