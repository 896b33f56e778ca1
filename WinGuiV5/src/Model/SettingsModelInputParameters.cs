/*
 * Property bag that extends CurrentUserInputParameters with the user's name and email, an OS
 * manager, an RMS model and several callbacks. A model that receives it can call these callbacks
 * to act on the application that created it, for example to show the tutorial, change contact
 * visibility, switch views, log out or refresh everything. Nothing here sets or checks a value, so
 * every property a creator leaves unset stays null, and the receiver must handle that. The
 * callbacks run whatever code the creator supplied.
 */
namespace WinGuiV5.Model
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Win32;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using Garrimex.Asyncapi.Dialog.SignIn.Types;
    using Zenlavo.AsyncCore.ManagedWrapper.Logging.Generated;
    using Garrimex.Asyncapi.Messages;
    using Garrimex.Asyncapi.Regular.Types;
    using Garrimex.Asyncapi.Restricted.Types;
    using Zenlavo.AsyncCore.ManagedWrapper.Utils;
    using Garrimex.Asyncapi.Types;
    using Garrimex.Parameters;
    using Garrimex.Parameters.ClientStartup;
    using Garrimex.Parameters.Types;
    using WinGuiV5.Assets;
    using WinGuiV5.Assets.Service;
    using WinGuiV5.Backup;
    using WinGuiV5.Contacts;
    using WinGuiV5.ZenlavoModel;
    using WinGuiV5.Windows.Dialog.Account;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using WinGuiV5.Windows;
    using WinGuiV5.Windows.Dialog;
    using MessageBox = WinGuiV5.Windows.MessageBox;
    using MessageBoxButton = WinGuiV5.Windows.MessageBoxButton;
    internal class SettingsModelInputParameters : CurrentUserInputParameters
    {
        public Action CheckDrm { get; set; }

        public string UserName { get; set; }

        public string UserEmail { get; set; }

        public ZenlavoOsManager OsManager { get; set; }

        public Action ShowTutorial { get; set; }

        public Action<bool> SetContactsVisibility { get; set; }

        public Action SwitchToTresorListView { get; set; }

        /// <summary>
        /// Awaitable logout taking a bool and a logout mode, such as the ModeNormal and ModeUnlink
        /// values used elsewhere.
        /// </summary>
        public Func<bool, Garrimex.Asyncapi.Messages.Logout.Types.Mode, Task> Logout { get; set; }
        
        public IRmsModel RmsModel { get; set; }

        /// <summary>
        /// Parameterless callback supplied by the creator.
        /// </summary>
        public Action UpdateEverything { get; set; }
    }
}
