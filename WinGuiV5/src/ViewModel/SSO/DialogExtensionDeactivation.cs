/*
 * Extension methods on IDialogService that show and close the SSO deactivation dialog. Showing
 * first closes every open SsoDeactivationMainViewModel dialog, then resolves
 * ISsoDeactivationMainHost from SimpleIoc and shows it with no close button and CanClose false.
 */
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using GalaSoft.MvvmLight.Ioc;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static WinGuiV5.Utilities.DispatcherExtensions;

namespace WinGuiV5.ViewModel.SSO
{
    internal static class DialogExtensionDeactivation
    {
        public static void CloseDialogDeactivation(this IDialogService @this)
        {
            RunOnGui(() =>
            {
                @this.CloseAllDialogs(
                    typeof(SsoDeactivationMainViewModel));
            });
        }

        public static Task ShowDialogDeactivation(this IDialogService @this)
        {
            @this.CloseDialogDeactivation();
            // Because the host is cast with as, a resolved instance that is not a ViewModelBase is
            // passed on as null.
            return @this.ShowDialogAsync(
                SimpleIoc.Default.GetInstance<ISsoDeactivationMainHost>(true) as ViewModelBase,
                new DialogParameters() {NoContentAroundMargin = true, CanClose = false, IsCloseVisible = false});
        }
    }
}
