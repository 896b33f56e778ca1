/*
 * Declares the main model. It bundles the main window view model, the tresor model, the content
 * switcher and the current user profile, and raises property-change notifications. Through its
 * base interfaces it is also creatable, disposable and carries user login info. A second, internal
 * contract covers models behind notification-framework items: a button action paired with the
 * notification's id, version and state.
 */
using System;
using System.ComponentModel;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using System.Threading.Tasks;
using WinGuiV5.ViewModel.NotificationFramework;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    public interface IMainModel : ICreatableModel, IDisposable, IUserLoginInfo, INotifyPropertyChanged
    {
        MainWindowViewModel MainWindowVm { get; }
        TresorsModel TresorsModel { get; }

        /// <summary>
        /// Use this to switch the additional content on the left.
        /// </summary>
        AdditionalContentSwitcher ContentSwitcher { get; set; }

        /// <summary>
        /// Refers to the current user profile in the core.
        /// </summary>
        UserSpecificObjects CurrentUser { get; set; }

        bool FromRegistration { get; set; }

        void ResetToGlobalSelectedTresors();

        void RaiseSyncStateChanged();

        /// <summary>
        /// setValueTo defaults to false, so callers may pass only forcedSetFolderIcons.
        /// </summary>
        Task RefreshOsSpecificStuffAsync(bool forcedSetFolderIcons, bool setValueTo = false);
    }

    internal interface INotificationFrameworkModel
    {
        /// <summary>
        /// fromRibbon tells the implementer whether the button was pressed from the ribbon.
        /// </summary>
        Task ActionAsync(NotificationFrameworkButtonViewModel button, bool fromRibbon);
        string NotificationId { get; }
        ulong NotificationVersion { get; }
        ActiveNotificationState.Types.State NotificationState { get; }
    }
}
