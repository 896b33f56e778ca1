/*
 * Provides extension methods on IDialogService that open the share, link, subfolder, chooser and
 * message dialogs with consistent dialog settings. Each share or link dialog first resets the
 * share view model from the IoC container through ResetShareViewModel. It then passes that view
 * model together with a parameter object naming the flow. The message helpers forward to
 * ShowMessageAsync and fix most of its positional arguments.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DebugConsole;
using WinGuiV5.Enums.Share;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using WinGuiV5.ViewModel.Share.Subfolder;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using FolderCreateChooserViewModel = WinGuiV5.ViewModel.Share.Subfolder.FolderCreateChooserViewModel;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public static class DialogExtensions
    {
        /// <summary>
        /// Turns off the surrounding margin and hides and disables closing. It returns the same
        /// instance, so calls can be chained after object initializers.
        /// </summary>
        public static DialogParameters Init(this DialogParameters @this)
        {
            @this.NoContentAroundMargin = true;
            @this.CanClose = false;
            @this.IsCloseVisible = false;
            return @this;
        }
        public static Task ShowDialogShare(this IDialogService @this, TresorId tresorId, string relPath = "")
        {
            // The relative path defaults to the folder root, and the metrics source is always
            // Unknown here.
            return @this.ShowDialogAsync(ResetShareViewModel(), new DialogParameters().Init(), new ShareFolderParameter(tresorId, relPath, MetricsSource.Unknown));
        }
        public static Task ShowDialogCreateLink(this IDialogService @this, TresorId tresorId, string fsPaths, string relPath, MetricsSource metricsSource)
        {
            return @this.ShowDialogAsync(ResetShareViewModel(), new DialogParameters().Init(), new PrepareLiveLinkParameter(tresorId, fsPaths, relPath, metricsSource));
        }
        public static Task ShowDialogModifyLink(this IDialogService @this, TresorId tresorId, Id linkId, MetricsSource metricsSource)
        {
            // The metrics event records the caller's source converted to the metrics enum, and the
            // flow is marked as Modify.
            return @this.ShowDialogAsync(ResetShareViewModel(), new DialogParameters().Init(), new ModifyLiveLinkParameter(tresorId, linkId, new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link
            {
                Source = Metrics.Extensions.ConvertMetricsSource(metricsSource)
            }, FlowType.Modify));
        }

        public static Task ShowRemainingSubfoldersAfterDelete(this IDialogService @this, TresorId tresorId, string relPath, System.Collections.Generic.ICollection<string> subfolders)
        {
            // The view model comes from the container's ViewModelFactory, and the dialog width is
            // capped at 500.
            return @this.ShowDialogAsync(SimpleIoc.Default.GetInstance<ViewModelFactory>().CreateRemainingSubfoldersAfterDeleteViewModel(tresorId, relPath, subfolders), new DialogParameters
            {
                MaxWidth = 500,
            }.Init());
        }

        /// <summary>
        /// The chooser is shown only when the debug service enables it. Otherwise NewType is
        /// returned at once and no dialog opens.
        /// </summary>
        public static async Task<FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult> ShowTresorCreateChooserAsync(this IDialogService @this)
        {
            if (!SimpleIoc.Default.GetInstance<IDebugService>().IsTresorGenChooserAvailable)
                return FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult.NewType;

            var tresorCreateChooserViewModel = new FolderCreateChooserViewModel();
            await @this.ShowDialogAsync(tresorCreateChooserViewModel, new DialogParameters
            {
                MaxWidth = 650,
            }.Init());

            // Result is read only after the awaited dialog has completed, so it reflects the
            // user's choice.
            return tresorCreateChooserViewModel.Result;
        }

        public static Task ShowFolderStructureChangesAsync(this IDialogService @this, System.Collections.Generic.List<FolderStructureChangesViewModel.FolderStructureChangeItem> folderStructureChanges)
        {
            var viewModel = new FolderStructureChangesViewModel(folderStructureChanges);
            var dialogParams = new DialogParameters().Init();

            return @this.ShowDialogAsync(viewModel, dialogParams);
        }

        public static async Task<bool?> ShowMessageWarningAsync(this IDialogService @this, string title, string okText, string message = null, string cancelText = null)
        {
            // Passes no error code and no support line, and shows the warning icon.
            return await @this.ShowMessageAsync(title, message, okText, cancelText, default(ErrorCode), false, false, null, null, MessageBoxIconTypes.Warning, null, false, 72, 500);
        }

        public static async Task<bool?> ShowMessageErrorAsync(this IDialogService @this, string title, string okText, string message = null, string cancelText = null, ErrorCode errorCode = default(ErrorCode), bool showSupportLine = false)
        {
            // Works the same as the warning helper, except that it uses the error icon and lets
            // the caller pass an error code and whether a support line is shown.
            return await @this.ShowMessageAsync(title, message, okText, cancelText, errorCode, showSupportLine, false, null, null, MessageBoxIconTypes.Error, null, false, 72, 500);
        }

        /// <summary>
        /// If the current shared ShareViewModel is in a state from which it can be cancelled, it is
        /// cancelled first. The instance is then fetched again through the overload that takes
        /// true, and that result is what the dialog helpers show.
        /// </summary>
        public static ShareViewModel ResetShareViewModel()
        {
            var shareViewModel = SimpleIoc.Default.GetInstance<ShareViewModel>();
            if (shareViewModel.StateMachine.CanFire(ShareTriggers.CancelTrigger))
            {
                shareViewModel.Cancel();
            }
            return SimpleIoc.Default.GetInstance<ShareViewModel>(true);
        }
    }
}
