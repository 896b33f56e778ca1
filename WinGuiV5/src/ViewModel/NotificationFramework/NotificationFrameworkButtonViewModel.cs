/*
 * Holds one notification button for binding. Its label, link target and button type come from the
 * notification state. The UI element type and the interaction slot set by the caller describe how
 * a click on it is reported.
 */
using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public class NotificationFrameworkButtonViewModel : ViewModelBase
    {
        private string text;
        private string linkTarget;
        private NotificationEvent.Types.Interaction interaction;

        public string Text
        {
            get => text;
            set
            {
                // The comparison is ordinal, so a new value that differs only in letter case still
                // raises a notification.
                if (string.Equals(text, value, StringComparison.Ordinal))
                {
                    return;
                }
                text = value;
                NotifyPropertyChanged();
            }
        }

        public string LinkTarget
        {
            get => linkTarget;
            set
            {
                if (string.Equals(linkTarget, value, StringComparison.Ordinal))
                {
                    return;
                }
                linkTarget = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Both properties are get-only and set only in the constructors. The text-only constructor
        /// leaves Type and SourceType at their enum defaults.
        /// </summary>
        public ActiveNotificationState.Types.ButtonType Type { get; }
        public NotificationEvent.Types.UiElementType SourceType { get; }

        /// <summary>
        /// Holds the slot the button was created for, such as Interaction.Button2 for the dialog's
        /// second button; the designer constructor uses Abandon.
        /// </summary>
        public NotificationEvent.Types.Interaction Interaction
        {
            get => interaction;
            set
            {
                if (interaction == value)
                {
                    return;
                }
                interaction = value;
                NotifyPropertyChanged();
            }
        }

        [Obsolete("Only for designer")]
        public NotificationFrameworkButtonViewModel()
        {
            Text = "Dismiss";
            Type = ActiveNotificationState.Types.ButtonType.Link;
            SourceType = NotificationEvent.Types.UiElementType.Dismiss;
            Interaction = NotificationEvent.Types.Interaction.Abandon;
        }

        public NotificationFrameworkButtonViewModel(string text)
        {
            Text = text;
        }

        public NotificationFrameworkButtonViewModel(ActiveNotificationState.Types.Button button, NotificationEvent.Types.UiElementType sourceType, NotificationEvent.Types.Interaction interaction)
        {
            // Hidden buttons are refused, so callers must check IsVisible first, as the
            // notification dialog does.
            if (!button.IsVisible)
            {
                throw new InvalidOperationException("This button is not visible, do not instantiate it");
            }

            Type = button.Type;
            Text = button.Label;
            LinkTarget = button.Target;
            SourceType = sourceType;
            Interaction = interaction;
        }
    }
}
