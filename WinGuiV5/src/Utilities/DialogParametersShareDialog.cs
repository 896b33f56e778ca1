/*
 * Sets share-dialog offsets from the given user-space state, or from the current user's state in
 * the service; the top offset is 0 with the email-notification feature flag and 12 without it.
 */
using System.Windows.Automation;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Utilities
{
    internal class DialogParametersShareDialog : DialogParameters
    {
        public DialogParametersShareDialog(Zenlavo.AsyncApi.Messages.UserspaceState userspaceState = null)
        {
            userspaceState = userspaceState ?? SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects.UserspaceState;

            TopOffset = userspaceState.HasEmailNotificationFeatureFlag() ? 0 : 12;
            BottomOffset = 0;
        }
    }
}
