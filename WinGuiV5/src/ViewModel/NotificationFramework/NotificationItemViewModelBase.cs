/*
 * Shared base for notification items. It holds the caption, message, icon, up to three buttons,
 * the dismissable flag, a text formatter, an action command and a link back to the framework view
 * model. Subclass constructors call Initialize to set the values that have protected or private
 * setters in one step. Every setter returns early when the value is unchanged. Setters whose
 * values feed computed properties (IsDismissableWithXButton, the image paths, HasImage) also raise
 * those names, because the computed properties have no setter to raise their own.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media;

    using Zenlavo.AsyncApi.Messages;

    using WinGuiV5.Controls;
    using WinGuiV5.MarkupExtensions;
    using WinGuiV5.Model.Commands;
    using WinGuiV5.ThirdParty;
    using WinGuiV5.Utilities;

    public abstract class NotificationItemViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Starts as true, so an item that never calls Initialize counts as dismissable.
        /// </summary>
        private bool _isDismissable = true;

        private HtmlExtraFormatter _formatter;

        private NotificationFrameworkButtonViewModel _button1;
        private NotificationFrameworkButtonViewModel _button2;
        private NotificationFrameworkButtonViewModel _button3;

        private string _caption;
        private string _message;
        /// <summary>
        /// The Notification icon is the default until Initialize replaces it, possibly with null.
        /// </summary>
        private ActiveNotificationState.Types.Icon? _icon = ActiveNotificationState.Types.Icon.Notification;

        private ICommand _action;

        private INotificationFrameworkViewModel _framworkVm;

        public HtmlExtraFormatter Formatter
        {
            get => _formatter;
            set
            {
                if (Equals(_formatter, value))
                {
                    return;
                }
                _formatter = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsDismissable
        {
            get => _isDismissable;
            set
            {
                if (_isDismissable == value)
                {
                    return;
                }
                _isDismissable = value;
                // The X-button visibility depends on this flag, so its notice is raised along with
                // this one.
                NotifyPropertyChanged(nameof(IsDismissableWithXButton));
                NotifyPropertyChanged(nameof(IsDismissable));
            }
        }

        public NotificationFrameworkButtonViewModel Button1
        {
            get => _button1;
            set
            {
                if (Equals(_button1, value))
                {
                    return;
                }
                _button1 = value;
                // A button's Type decides whether the X button shows, so replacing any of the
                // three buttons re-raises that property.
                NotifyPropertyChanged(nameof(IsDismissableWithXButton));
                NotifyPropertyChanged();
            }
        }

        public NotificationFrameworkButtonViewModel Button2
        {
            get => _button2;
            set
            {
                if (Equals(_button2, value))
                {
                    return;
                }
                _button2 = value;
                NotifyPropertyChanged(nameof(IsDismissableWithXButton));
                NotifyPropertyChanged();
            }
        }

        public NotificationFrameworkButtonViewModel Button3
        {
            get => _button3;
            set
            {
                if (Equals(_button3, value))
                {
                    return;
                }
                _button3 = value;
                NotifyPropertyChanged(nameof(IsDismissableWithXButton));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The X button is offered only when the item is dismissable and no present button is
        /// Primary. A missing button counts as not Primary, because ?. yields null, which differs
        /// from Primary. For example, a dismissable item whose Button2 is Primary gives false, and
        /// one with no buttons gives true.
        /// </summary>
        public bool IsDismissableWithXButton => IsDismissable && Button1?.Type != ActiveNotificationState.Types.ButtonType.Primary && Button2?.Type != ActiveNotificationState.Types.ButtonType.Primary && Button3?.Type != ActiveNotificationState.Types.ButtonType.Primary;

        public string Caption
        {
            get => _caption;
            protected set
            {
                // Ordinal comparison treats strings as equal only when every character matches
                // exactly, and two nulls compare equal.
                if (string.Equals(_caption, value, StringComparison.Ordinal))
                {
                    return;
                }
                _caption = value;
                NotifyPropertyChanged();
            }
        }

        public string Message
        {
            get => _message;
            protected set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal))
                {
                    return;
                }
                _message = value;
                NotifyPropertyChanged();
            }
        }

        public ActiveNotificationState.Types.Icon? Icon
        {
            get => _icon;
            // Private, so only Initialize assigns the icon after construction.
            private set
            {
                if (Equals(_icon, value))
                {
                    return;
                }
                _icon = value;
                NotifyPropertyChanged(nameof(ImagePathRibbon));
                NotifyPropertyChanged(nameof(ImagePathDialog));
                NotifyPropertyChanged(nameof(HasImage));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A new image source is built on every read, from the icon's image string plus the
        /// "_icon.png" suffix and resolved through MultiDpiExtension. The result is null when there
        /// is no icon.
        /// </summary>
        public ImageSource ImagePathRibbon => _icon == null
            ? null
            : new MultiDpiExtension($"../Images/NotificationFramework/{_icon.Value.ToImageString()}_icon.png").MyProvideValue();

        /// <summary>
        /// Same as ImagePathRibbon, but uses the "_illustration.png" file for the dialog layout.
        /// </summary>
        public ImageSource ImagePathDialog => _icon == null
            ? null
            : new MultiDpiExtension($"../Images/NotificationFramework/{_icon.Value.ToImageString()}_illustration.png").MyProvideValue();

        /// <summary>
        /// False when there is no icon or the icon is Transparent.
        /// </summary>
        public bool HasImage => Icon != null && Icon != ActiveNotificationState.Types.Icon.Transparent;

        public ICommand Action
        {
            get => _action;
            set
            {
                if (Equals(_action, value))
                {
                    return;
                }
                _action = value;
                NotifyPropertyChanged();
            }
        }

        public INotificationFrameworkViewModel FrameworkVm
        {
            get => _framworkVm;
            private set
            {
                if (Equals(_framworkVm, value))
                {
                    return;
                }
                _framworkVm = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Called from subclass constructors to apply all base values at once. Each setter raises
        /// its own notices, so the order of assignments does not affect bindings.
        /// </summary>
        protected void Initialize(bool isDismissable, string caption, string message, ActiveNotificationState.Types.Icon? icon, INotificationFrameworkViewModel frameworkVm)
        {
            IsDismissable = isDismissable;
            Caption = caption;
            Message = message;
            // Transparent is stored as null so the image properties treat it as no image. Info
            // stays Info, Transparent becomes null, and null stays null.
            Icon = icon == ActiveNotificationState.Types.Icon.Transparent ? (ActiveNotificationState.Types.Icon?)null : icon;
            FrameworkVm = frameworkVm;
        }
    }
}
