/*
 * A ribbon (bar) notification built from a Bar message. It passes the bar's dismissable flag,
 * caption, message and icon to the base Initialize. It then sets a formatter that draws hyperlinks
 * in white, maps the bar color, and sets an Action that forwards to the framework view model's
 * Action. Buttons are created only for slots the bar marks visible; each is tagged with a UI
 * element type and an interaction that matches its slot.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Zenlavo.AsyncApi.Messages;
    using WinGuiV5.Model.Commands;
    using WinGuiV5.ThirdParty;
    using WinGuiV5.Utilities;

    public class NotificationRibbonViewModel : NotificationItemViewModelBase
    {
        private NotificationFrameworkRibbonColor _color;

        /// <summary>
        /// Designer-only sample content with no framework view model, so Action is never set here.
        /// </summary>
        [Obsolete("Only for designer")]
        public NotificationRibbonViewModel()
        {
            Initialize(true, "Drone race", "Register <a href=\"https://drone-race.example\">here</a>", ActiveNotificationState.Types.Icon.Info, null);
        }

        public NotificationRibbonViewModel(ActiveNotificationState.Types.Bar bar, INotificationFrameworkViewModel frameworkVm)
        {
            Initialize(bar.Dismissable, bar.Caption, bar.Message, bar.Icon, frameworkVm);

            // Only Hyperlink elements match this rule and get a white foreground. Other text
            // elements are left unchanged by this dictionary.
            Formatter = new HtmlExtraFormatter(new Dictionary<Func<TextElement, bool>, HtmlFormatInfo>
            {
                { x => x is Hyperlink, new HtmlFormatInfo { Foreground = Brushes.White } }
            });

            Color = bar.Color.ToRibbonColor();
            // FrameworkVm and its Action are looked up when the command runs, not when it is
            // built, so the call uses whatever Action the framework holds at that moment and needs
            // a non-null FrameworkVm.
            Action = new DelegateCommand(arg => FrameworkVm.Action.Execute(arg));

            // All three slots are cleared first, so a missing or hidden button leaves its slot
            // null.
            Button1 = Button2 = Button3 = null;

            // When Button1 is null, ?. yields null and ?? turns it into false, so the slot is
            // skipped just as when IsVisible is false.
            if (bar.Button1?.IsVisible ?? false)
            {
                // The element type is NotificationBarPrimary when the bar is dismissable and
                // DialogPrimary otherwise. The interaction follows the slot: Primary for Button1,
                // Secondary for Button2, Tertiary for Button3.
                Button1 = new NotificationFrameworkButtonViewModel(bar.Button1,
                    bar.Dismissable
                        ? NotificationEvent.Types.UiElementType.NotificationBarPrimary
                        : NotificationEvent.Types.UiElementType.DialogPrimary,
                    NotificationEvent.Types.Interaction.PrimaryAction);
            }

            if (bar.Button2?.IsVisible ?? false)
            {
                Button2 = new NotificationFrameworkButtonViewModel(bar.Button2,
                    bar.Dismissable
                        ? NotificationEvent.Types.UiElementType.NotificationBarPrimary
                        : NotificationEvent.Types.UiElementType.DialogPrimary,
                    NotificationEvent.Types.Interaction.SecondaryAction);
            }

            if (bar.Button3?.IsVisible ?? false)
            {
                Button3 = new NotificationFrameworkButtonViewModel(bar.Button3,
                    bar.Dismissable
                        ? NotificationEvent.Types.UiElementType.NotificationBarPrimary
                        : NotificationEvent.Types.UiElementType.DialogPrimary,
                    NotificationEvent.Types.Interaction.TertiaryAction);
            }
        }

        public NotificationFrameworkRibbonColor Color
        {
            get => _color;
            set
            {
                if (_color == value)
                {
                    return;
                }
                _color = value;
                NotifyPropertyChanged();
            }
        }
    }
}
