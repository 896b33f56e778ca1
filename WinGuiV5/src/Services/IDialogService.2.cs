/*
 * Declares a service for modal dialogs. Dialogs and message boxes are shown asynchronously and
 * mostly resolve to a nullable bool. Dialogs can be closed one at a time from the last, all
 * together, by view model type or by predicate. The last dialog's closability and close button can
 * be adjusted, and a dialog's view model or Window can be retrieved.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface IDialogService
    {
        bool IsModalDialogShowing();
        void CloseLastDialog(bool? dialogResult = null);
        /// <summary>
        /// This overload closes by view model type and, if given, by vmId as well.
        /// </summary>
        void CloseLastDialog<TViewModel>(bool? dialogResult = null, uint? vmId = null) where TViewModel : ViewModelBase;
        /// <summary>
        /// Only title is required. countdownFrom and offsetTop are nullable ints that stay unset by
        /// default, and iconType defaults to None.
        /// </summary>
        Task<bool?> ShowMessageAsync(string title, string message = null, string okText = null, string cancelText = null, Error.Types.ErrorCode errorCode = default, bool showSupportLine = false, bool showThirdLineSupport = false, string warningText = null, string linkButtonText = null, MessageBoxIconTypes iconType = MessageBoxIconTypes.None, int? countdownFrom = null, int? offsetTop = null);
        Task<bool?> ShowDialogAsync(ViewModelBase dataContext, DialogParameters dialogParameters = null, object navigationParameter = null);
        Task<bool?> ShowMessageAsync(DialogParameters dialogParameters);
        Task ShowErrorAsync(ErrorModel error);
        /// <summary>
        /// Returns a bool paired with DialogParameters, rather than the nullable bool the other
        /// show methods give.
        /// </summary>
        Task<Tuple<bool, DialogParameters>> ShowPremiumFeatureAsync(UserspaceState.Types.SubscriptionType plan, PremiumTopicType topic, bool canGoBackToLogs);
        Task<bool?> ShowDialogAsync<TViewModel>(object navigationParameter = null) where TViewModel : ViewModelBase;
        Task<bool?> ShowDialogAsync<TViewModel>(DialogParameters dialogParameters, object navigationParameter = null) where TViewModel : ViewModelBase;
        /// <summary>
        /// Each of these three adjustments acts only on the last dialog.
        /// </summary>
        void SetCanCloseLastDialog(bool canClose);
        void HideCloseButtonOnLastDialog();
        void ShowCloseButtonOnLastDialog();
        bool IsLastDialogHavingViewModelType(Type viewModelType);
        void CloseAllDialogs(bool? dialogResult = null);
        void CloseAllDialogs(Type viewModelType, bool? dialogResult = null);
        void CloseAllDialogs<TViewModel>(Func<TViewModel, bool> predicate, bool? dialogResult = null) where TViewModel : ViewModelBase;
        T GetDialogViewModel<T>() where T : ViewModelBase;
        Window GetDialog();
    }
}
