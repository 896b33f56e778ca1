/*
 * Holds one notification button's label, link target and button type, plus the UI element type and
 * interaction reported when it is used. Type and SourceType are get-only and fixed by the
 * constructor. Text, LinkTarget and Interaction raise change notifications only when the value
 * actually changes, using ordinal string comparison.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public class NotificationFrameworkButtonViewModel : ViewModelBase
    {
        private string _text;
        private string _linkTarget;
        private NotificationEvent.Types.Interaction _interaction;

        public string Text
        {
            get => _text;
            set
            {
                if (string.Equals(_text, value, StringComparison.Ordinal))
                {
                    return;
                }
                _text = value;
                NotifyPropertyChanged(() => Text);
            }
        }

        public string LinkTarget
        {
            get => _linkTarget;
            set
            {
                if (string.Equals(_linkTarget, value, StringComparison.Ordinal))
                {
                    return;
                }
                _linkTarget = value;
                NotifyPropertyChanged(() => LinkTarget);
            }
        }

        public ActiveNotificationState.Types.ButtonType Type { get; }

        public NotificationEvent.Types.UiElementType SourceType { get; }

        public NotificationEvent.Types.Interaction Interaction
        {
            get => _interaction;
            set
            {
                if (_interaction == value)
                {
                    return;
                }
                _interaction = value;
                NotifyPropertyChanged(() => Interaction);
            }
        }

        [Obsolete("Only for designer")]
        public NotificationFrameworkButtonViewModel()
        {
            // These designer values give a Dismiss label on an Internal button that reports
            // ButtonDismiss and ClosePageButton.
            Text = "Dismiss";
            Type = ActiveNotificationState.Types.ButtonType.Internal;
            SourceType = NotificationEvent.Types.UiElementType.ButtonDismiss;
            Interaction = NotificationEvent.Types.Interaction.ClosePageButton;
        }

        /// <summary>
        /// Sets only the label. Type, SourceType and Interaction keep their enum default values,
        /// and LinkTarget stays null.
        /// </summary>
        public NotificationFrameworkButtonViewModel(string text)
        {
            Text = text;
        }

        public NotificationFrameworkButtonViewModel(ActiveNotificationState.Types.Button button,
            NotificationEvent.Types.UiElementType sourceType,
            NotificationEvent.Types.Interaction interaction)
        {
            // Only a visible source button can be wrapped, so callers check IsVisible first; an
            // invisible one throws InvalidOperationException. Type, label and target are copied
            // from the button's Type, Label and Target.
            if (button.IsVisible)
            {
                Type = button.Type;
                Text = button.Label;
                LinkTarget = button.Target;
                SourceType = sourceType;
                Interaction = interaction;
            }
            else
            {
                throw new InvalidOperationException("This button is not visible, do not instantiate it");
            }
        }
    }
}
