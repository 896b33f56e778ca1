/*
 * Declares the dialog host. It shows message boxes, view-model dialogs, errors and premium feature
 * prompts, and it manages the open dialogs by closing the last one, all of them, or those that
 * match a view model type or predicate. Dialog results are bool?. Generic overloads choose the
 * dialog by a view model type constrained to ViewModelBase.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Type = Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.Services
{
    public interface IDialogService
    {
        bool IsModalDialogShowing();

        void CloseLastDialog(bool? dialogResult = null);

        /// <summary>
        /// Adds a view model type argument and an optional uint vmId to the plain overload; both
        /// nullable arguments default to null.
        /// </summary>
        void CloseLastDialog<TViewModel>(bool? dialogResult = null, uint? vmId = null) where TViewModel : ViewModelBase;

        /// <summary>
        /// Only title is required; every other argument has a default, such as maxWidth 550,
        /// iconType None and a default error code.
        /// </summary>
        Task<bool?> ShowMessageAsync(string title, string message = null,
            string okText = null, string cancelText = null,
            Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode),
            bool showSupportLine = false, bool showThirdLineSupport = false,
            string warningText = null, string linkButtonText = null, MessageBoxIconTypes iconType = MessageBoxIconTypes.None,
            int? countdownFrom = null, bool isOkGray = false, int? offsetTop = null, int maxWidth = 550);

        Task<bool?> ShowDialogAsync(ViewModelBase dataContext, DialogParameters dialogParameters = null, object navigationParameter = null);

        Task<bool?> ShowMessageAsync(DialogParameters dialogParameters);

        Task ShowErrorAsync(ErrorModel error);

        /// <summary>
        /// Returns the bool together with the DialogParameters, so callers receive both from one
        /// call.
        /// </summary>
        Task<Tuple<bool, DialogParameters>> ShowPremiumFeatureAsync(Type.SubscriptionType plan, PremiumTopicType topic, bool canGoBackToLogs);

        Task<bool?> ShowDialogAsync<TViewModel>(object navigationParameter = null) where TViewModel : ViewModelBase;

        Task<bool?> ShowDialogAsync<TViewModel>(DialogParameters dialogParameters, object navigationParameter = null) where TViewModel : ViewModelBase;
       
        void SetCanCloseLastDialog(bool canClose);

        void HideCloseButtonOnLastDialog();

        void ShowCloseButtonOnLastDialog();

        /// <summary>
        /// Takes a runtime System.Type, unlike the generic members constrained to ViewModelBase.
        /// </summary>
        bool IsLastDialogHavingViewModelType(System.Type viewModelType);

        bool CanShowPopup { get; }

        void ResetPopupTimeout();

        void CloseAllDialogs(bool? dialogResult = null);

        bool IsAnyDialogOpened();

        void CloseAllDialogs(System.Type viewModelType, bool? dialogResult = null);

        void CloseHostWindow(bool? dialogResult = null);

        /// <summary>
        /// The predicate is evaluated on view models of type TViewModel.
        /// </summary>
        void CloseAllDialogs<TViewModel>(Func<TViewModel, bool> predicate, bool? dialogResult = null) where TViewModel : ViewModelBase;

        T GetDialogViewModel<T>() where T : ViewModelBase;
        /// <summary>
        /// last defaults to false.
        /// </summary>
        Window GetDialog(bool last = false);
    }
}
