/*
 * Wraps a notification bar: it builds the ribbon view model, and InitializeAsync logs a Show event
 * for the bar using the parent framework's notification id, version and state.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel.NotificationFramework;

namespace WinGuiV5.Model
{
    internal class NotificationRibbonModel : ZenlavoModelBase
    {
        public NotificationRibbonViewModel NotificationRibbonVm { get; }
        private ActiveNotificationState.Types.Bar Bar { get; }

        private INotificationFrameworkModel Framework { get; }

        /// <summary>
        /// The framework must already have its notification id, version and state set, because
        /// InitializeAsync reads them.
        /// </summary>
        public NotificationRibbonModel(
            ActiveNotificationState.Types.Bar bar,
            INotificationFrameworkModel framework,
            INotificationFrameworkViewModel frameworkVm
        )
        {
            NotificationRibbonVm = new NotificationRibbonViewModel(bar, frameworkVm);
            Bar = bar;
            Framework = framework;
        }

        /// <summary>
        /// Dismissable bars are logged as the ribbon close button, and all other bars as the
        /// ribbon's other button.
        /// </summary>
        public async Task InitializeAsync()
        {
            await TheCore.LogNotificationEventAsync(Framework.NotificationId,
                Framework.NotificationVersion,
                Framework.NotificationState,
                Bar.Dismissable ? NotificationEvent.Types.UiElementType.RibbonCloseButton : NotificationEvent.Types.UiElementType.RibbonOtherButton,
                NotificationEvent.Types.Interaction.Show
            );
        }
    }
}
