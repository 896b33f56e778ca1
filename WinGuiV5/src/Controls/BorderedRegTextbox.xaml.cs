/*
 * Hosts a TextBox and a PasswordBox in one user control, with IsPasswordBox choosing which inner
 * box Clear, IsNotEmpty, GetPassword and the placeholder logic work on. Options and content are
 * dependency properties whose CLR setters also raise PropertyChanged. The computed properties
 * IsNotEmpty and HasEyeRevealGui are read live from the inner boxes and re-announced whenever text
 * or password changes. Each content change updates a placeholder text block and is forwarded to
 * TextboxContentChanged or PasswordContentChanged. Pressing the eye image copies the password into
 * a plain text block until the button is released or the pointer leaves, and ReceiveFocus retries
 * focusing the password box after a short delay.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Styles;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for BorderedRegTextbox.xaml
    /// </summary>
    public partial class BorderedRegTextbox : UserControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty IsPasswordBoxProperty = DependencyProperty.Register("IsPasswordBox", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false));
        /// <summary>
        /// Multiline or single-line layout is applied in Callback, which runs only when the value
        /// actually changes. A control left at the default false therefore keeps the single-line
        /// layout its XAML defines.
        /// </summary>
        public static readonly DependencyProperty IsMultilineProperty = DependencyProperty.Register("IsMultiline", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false, new PropertyChangedCallback(Callback)));
        public static readonly DependencyProperty InnerPaddingProperty = DependencyProperty.Register("InnerPadding", typeof(Thickness), typeof(BorderedRegTextbox), new PropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(true));
        public static readonly DependencyProperty BorderTextboxThicknessProperty = DependencyProperty.Register("BorderTextboxThickness",
            typeof(double), typeof(BorderedRegTextbox), new PropertyMetadata(GetDefBor(), new PropertyChangedCallback(Bordercallback)));
        public static readonly DependencyProperty IsPrefillModeProperty = DependencyProperty.Register("IsPrefillMode", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false));

        /// <summary>
        /// Setting this to true writes a fixed placeholder string into the PasswordBox, which
        /// raises PasswordChanged and so hides the empty-state text and can show the eye. Setting
        /// it back to false leaves that string in place, and GetPassword would return it.
        /// </summary>
        public static readonly DependencyProperty InitWithFakePasswordProperty = DependencyProperty.Register("InitWithFakePassword", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false, (o, args) =>
        {
            var bo = o as BorderedRegTextbox;
            if (bo == null)
                return;

            if (bo.InitWithFakePassword)
                bo.PasswordBox.Password = "*!*!*!*!";
        }));
        /// <summary>
        /// IsNotEmpty and the placeholder logic read the inner boxes directly rather than this
        /// property.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(BorderedRegTextbox), new PropertyMetadata(""));

        public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(BorderedRegTextbox), new PropertyMetadata(""));
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(BorderedRegTextbox), new PropertyMetadata(0));
        public static readonly DependencyProperty EyeMarginProperty = DependencyProperty.Register("EyeMargin", typeof(Thickness), typeof(BorderedRegTextbox), new PropertyMetadata(new Thickness(0, 0, 13, 0)));
        

        /// <summary>
        /// hasEyeReveal_changed re-announces HasEyeRevealGui even when the value comes from XAML or
        /// a binding, which do not go through the CLR setter.
        /// </summary>
        public static readonly DependencyProperty HasEyeRevealProperty = DependencyProperty.Register("HasEyeReveal", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false, hasEyeReveal_changed));

        public static readonly DependencyProperty IsVisibleOnlyOnFocusProperty = DependencyProperty.Register("IsVisibleOnlyOnFocus", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false));
        public static readonly DependencyProperty HasClearingXProperty = DependencyProperty.Register("HasClearingX", typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false));


        /// <summary>
        /// True while the left button is held on the eye image; it gates the reveal in
        /// Image_MouseMove and is reset on release or when the pointer leaves.
        /// </summary>
        private bool _isPressed;
        public BorderedRegTextbox()
        {
            InitializeComponent();
            Loaded += BorderedRegTextbox_Loaded;
        }

        private void BorderedRegTextbox_Loaded(object sender, RoutedEventArgs e)
        {
            // initial check
            SetVisibilityOfEmptyField();
        }
        public event TextChangedEventHandler TextboxContentChanged;
        public event PasswordChangedEventHandler PasswordContentChanged;
        public bool IsPasswordBox
        {
            get { return (bool)GetValue(IsPasswordBoxProperty); }
            set
            {
                // Bindings and XAML set dependency properties through SetValue and skip these CLR
                // setters, so the PropertyChanged calls here fire only for assignments made in
                // code; equal values return early and raise nothing.
                if (IsPasswordBox == value)
                    return;

                // SetValue runs before the notifications so listeners read the new mode.
                // IsNotEmpty is announced because it switches inner boxes, but the placeholder is
                // not recomputed here and only updates on the next load or content change.
                SetValue(IsPasswordBoxProperty, value);
                OnPropertyChanged(nameof(IsNotEmpty));
                OnPropertyChanged(nameof(IsPasswordBox));
            }
        }

        public bool IsMultiline
        {
            get { return (bool)GetValue(IsMultilineProperty); }
            set
            {
                if (IsMultiline == value)
                    return;

                SetValue(IsMultilineProperty, value);
                OnPropertyChanged(nameof(IsMultiline));
            }
        }

        /// <summary>
        /// Multiline mode top-aligns the text and placeholder and uses a fixed padding. Single-line
        /// mode copies InnerPadding as it is at the moment of switching, and later InnerPadding
        /// changes are not applied by this code.
        /// </summary>
        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bo = d as BorderedRegTextbox;
            if (bo != null)
            {
                if (bo.IsMultiline)
                {
                    bo.TextBox.TextWrapping = TextWrapping.Wrap;
                    bo.TextBox.VerticalContentAlignment = VerticalAlignment.Top;
                    bo.emptyStateTextBlock.VerticalAlignment = VerticalAlignment.Top;
                    bo.emptyStateTextBlock.Margin = new Thickness(5, 3, 0, 0);


                    bo.TextBox.Padding = new Thickness(3, 3, 0, 0);
                }
                else
                {
                    bo.TextBox.TextWrapping = TextWrapping.NoWrap;
                    bo.TextBox.VerticalContentAlignment = VerticalAlignment.Center;
                    bo.emptyStateTextBlock.VerticalAlignment = VerticalAlignment.Center;
                    bo.emptyStateTextBlock.Margin = new Thickness(3, 0, 0, 0);

                    bo.TextBox.Padding = bo.InnerPadding;
                }
            }
        }

        public Thickness InnerPadding
        {
            get { return (Thickness)GetValue(InnerPaddingProperty); }
            set
            {
                if (InnerPadding == value)
                    return;

                SetValue(InnerPaddingProperty, value);
                OnPropertyChanged(nameof(InnerPadding));
            }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set
            {
                if (IsValid == value)
                    return;

                SetValue(IsValidProperty, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public double BorderTextboxThickness
        {
            get { return (double)GetValue(BorderTextboxThicknessProperty); }
            set
            {
                if (BorderTextboxThickness == value)
                    return;

                SetValue(BorderTextboxThicknessProperty, value);
                OnPropertyChanged(nameof(BorderTextboxThickness));
            }
        }

        private static double GetDefBor()
        {
            return DpiDependentThicknessConsts.DpiIndependentOneD;
        }
        /// <summary>
        /// Writes the converted value back through the CLR setter, so a change also raises
        /// PropertyChanged and re-enters this callback until the conversion returns the value it
        /// was given.
        /// </summary>
        private static void Bordercallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Convert to dependentvalue from independant!
            var bo = d as BorderedRegTextbox;
            if (bo != null)
            {
                // Convert to dependentvalue from independant!
                bo.BorderTextboxThickness = DpiDependentThicknessConsts.GetDpiIndependentValue(bo.BorderTextboxThickness);
            }
        }

        public bool IsPrefillMode
        {
            get { return (bool)GetValue(IsPrefillModeProperty); }
            set
            {
                if (IsPrefillMode == value)
                    return;

                SetValue(IsPrefillModeProperty, value);
                OnPropertyChanged(nameof(IsPrefillMode));
            }
        }

        public bool InitWithFakePassword
        {
            get { return (bool)GetValue(InitWithFakePasswordProperty); }
            set
            {
                if (InitWithFakePassword == value)
                    return;

                SetValue(InitWithFakePasswordProperty, value);
                OnPropertyChanged(nameof(InitWithFakePassword));
            }
        }

        /// <summary>
        /// Contains the content of the TextBox or PasswordBox.
        /// </summary>
        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set
            {
                if (string.Equals(Text, value))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// Gets whether the control contains text.
        /// </summary>
        public bool IsNotEmpty
        {
            // Reads the active inner box live, so password mode measures SecurePassword. With
            // IsPasswordBox true and the password "ab" it returns true, whatever Text holds.
            get
            {
                if (IsPasswordBox)
                    return PasswordBox.SecurePassword.Length > 0;
                return TextBox.Text.Length > 0;
            }
        }
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set
            {
                if (string.Equals(EmptyStateText, value))
                    return;

                SetValue(EmptyStateTextProperty, value);
                OnPropertyChanged(nameof(EmptyStateText));
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set
            {
                if (MaxLength == value)
                    return;

                SetValue(MaxLengthProperty, value);
                OnPropertyChanged(nameof(MaxLength));
            }
        }

        public Thickness EyeMargin
        {
            get { return (Thickness)GetValue(EyeMarginProperty); }
            set
            {
                if (EyeMargin == value)
                    return;

                SetValue(EyeMarginProperty, value);
                OnPropertyChanged(nameof(EyeMargin));
            }
        }

        public bool HasEyeReveal
        {
            get { return (bool)GetValue(HasEyeRevealProperty); }
            set
            {
                if (HasEyeReveal == value)
                    return;

                SetValue(HasEyeRevealProperty, value);
                // HasEyeRevealGui is announced here and again from hasEyeReveal_changed, so an
                // assignment from code raises it twice.
                OnPropertyChanged(nameof(HasEyeRevealGui));
                OnPropertyChanged(nameof(HasEyeReveal));
            }
        }

        private static void hasEyeReveal_changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bo = d as BorderedRegTextbox;
            bo?.OnPropertyChanged(nameof(HasEyeRevealGui));
        }

        public bool HasEyeRevealGui
        {
            // True only when reveal is enabled and a password is present; it is re-announced on
            // every password change and every HasEyeReveal change.
            get { return HasEyeReveal && PasswordBox.SecurePassword.Length > 0; }
        }
        public bool IsVisibleOnlyOnFocus
        {
            get { return (bool)GetValue(IsVisibleOnlyOnFocusProperty); }
            set { 
                if (IsVisibleOnlyOnFocus == value)
                    return;
            

                SetValue(IsVisibleOnlyOnFocusProperty, value);
                OnPropertyChanged(nameof(IsVisibleOnlyOnFocus));
            }
        }


        public bool HasClearingX
        {
            get { return (bool)GetValue(HasClearingXProperty); }
            set
            {
                if (HasClearingX == value)
                    return;

                SetValue(HasClearingXProperty, value);
                OnPropertyChanged(nameof(HasClearingX));
            }
        }

        /// <summary>
        /// Clears the content.
        /// </summary>
        public void Clear()
        {
            // Only the active inner box is emptied; the other one keeps its content.
            if (IsPasswordBox)
            {
                PasswordBox.Clear();
            }
            else
            {
                TextBox.Clear();
            }
        }

        public void ReceiveFocus()
        {
            // Always targets the PasswordBox, whatever IsPasswordBox says.
            PasswordBox.Focus();
            Keyboard.Focus(PasswordBox);

            // A queued dispatcher action waits 150 ms and focuses again, but only if the password
            // box does not already have focus.
            Dispatcher.BeginInvoke(new Action(async () =>
            {
                await Task.Delay(150);
                if (!PasswordBox.IsFocused)
                {
                    PasswordBox.Focus();
                    Keyboard.Focus(PasswordBox);
                }
            }));
        }

        private void SetVisibilityOfEmptyField()
        {
            // retVal means the active box is empty. A TextBox holding "hi" gives Length 2, so
            // retVal is false and the placeholder collapses; an empty password gives true and
            // shows it.
            bool retVal = false;
            if(IsPasswordBox)
            {
                if (PasswordBox.SecurePassword.Length > 0)
                {
                    retVal = false;
                }
                else retVal = true;
            }
            else
            {
                if (TextBox.Text.Length > 0)
                {
                    retVal = false;
                }
                else retVal = true;
            }
            emptyStateTextBlock.Visibility = retVal ? Visibility.Visible : Visibility.Collapsed;
        }

        public SecureString GetPassword()
        {
            if (IsPasswordBox)
            {
                return PasswordBox.SecurePassword;
            }
            // Outside password mode this returns a new empty SecureString, so callers get an empty
            // value rather than null.
            return new SecureString();
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Subscribers are told first, with the inner TextBox as sender. They can already read
            // the new IsNotEmpty because it is computed live, but the placeholder has not been
            // updated yet.
            TextboxContentChanged?.Invoke(sender, e);
            SetVisibilityOfEmptyField();
            OnPropertyChanged(nameof(IsNotEmpty));
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Forwarded through the control's own delegate type with the inner PasswordBox as
            // sender. HasEyeRevealGui is re-announced because it depends on the password's length.
            PasswordContentChanged?.Invoke(sender, e);
            SetVisibilityOfEmptyField();
            OnPropertyChanged(nameof(HasEyeRevealGui));
            OnPropertyChanged(nameof(IsNotEmpty));
        }

        public bool IsPressed
        {
            get { return _isPressed; }
            set {
                if (_isPressed == value)
                    return;
                
                _isPressed = value;
                OnPropertyChanged(nameof(IsPressed));
            }
        }

        /// <summary>
        /// Copies the plain password into revealPass while the button is held; marking the event
        /// handled keeps the press from bubbling further.
        /// </summary>
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            IsPressed = true;
            revealPass.Text = PasswordBox.Password;
            revealPass.Visibility = Visibility.Visible;
            e.Handled = true;
        }
        /// <summary>
        /// Refreshes the revealed text only while the press that started on the image is still in
        /// progress.
        /// </summary>
        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                IsPressed)
            {
                revealPass.Text = PasswordBox.Password;
                revealPass.Visibility = Visibility.Visible;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving the image ends the reveal and clears the copied text, even if the button is
        /// still down.
        /// </summary>
        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            IsPressed = false;
            revealPass.Text = "";
            revealPass.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// A tunnelling preview handler on the grid sees the release before child elements can mark
        /// it handled, so letting go anywhere over the grid ends the reveal.
        /// </summary>
        private void Grid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            IsPressed = false;
            revealPass.Text = "";
            revealPass.Visibility = Visibility.Collapsed;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed; every call
        /// in this class passes nameof explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Goes through Clear, so only the active inner box is emptied.
        /// </summary>
        private void ClearField_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Types PasswordContentChanged; the handler forwards the PasswordBox's RoutedEventArgs
        /// unchanged.
        /// </summary>
        public delegate void PasswordChangedEventHandler(object sender, RoutedEventArgs e);
    }
}
