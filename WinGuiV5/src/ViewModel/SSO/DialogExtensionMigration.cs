/*
 * Extension methods on the dialog service close and open the SSO migration dialog. Opening it
 * first closes any dialogs of the migration view model type, then shows the host resolved from the
 * container with no outer margin and no way for the user to close it.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.Utilities;


namespace WinGuiV5.ViewModel.SSO
{
    internal static class DialogExtensionMigration
    {
        public static void CloseDialogMigration(this IDialogService @this)
            => @this.CloseAllDialogs(typeof(SsoMigrationMainViewModel));

        public static System.Threading.Tasks.Task ShowDialogMigration(this IDialogService @this)
        {
            // Any migration dialog already open is removed before the new one is shown.
            CloseDialogMigration(@this);

            return @this.ShowDialogAsync
            (
                SimpleIoc.Default.GetInstance<ISsoMigrationMainHost>(true, false) as ViewModelBase,
                new DialogParameters
                {
                    NoContentAroundMargin = true,
                    CanClose = false,
                    IsCloseVisible = false
                }
            );
        }
    }
}
