using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for BorderedRegTextbox.xaml
    /// </summary>
    public partial class BorderedRegTextbox : UserControl
    {
        public delegate void PasswordChangedEventHandler(object sender, RoutedEventArgs e);
        public event TextChangedEventHandler TextboxContentChanged;
        public event PasswordChangedEventHandler PasswordContentChanged;

        public static readonly DependencyProperty IsPasswordBoxProperty =
            DependencyProperty.Register(nameof(IsPasswordBox), typeof(bool), typeof(BorderedRegTextbox),
                new PropertyMetadata(false));
        public bool IsPasswordBox
        {
            get { return (bool)GetValue(IsPasswordBoxProperty); }
            set { SetValue(IsPasswordBoxProperty, value); }
        }

        public static readonly DependencyProperty IsMultilineProperty =
            DependencyProperty.Register(nameof(IsMultiline), typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false, new PropertyChangedCallback(callback)));
        public bool IsMultiline
        {
            get { return (bool)GetValue(IsMultilineProperty); }
            set { SetValue(IsMultilineProperty, value); }
        }

        /// <summary>
        /// Runs only when IsMultiline changes, so the default false never gets here. The TextBox
        /// takes a copy of InnerPadding only when switching back to single line, so later
        /// InnerPadding changes do not reach it. The PasswordBox binds InnerPadding in XAML
        /// instead.
        /// </summary>
        private static void callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BorderedRegTextbox tbox = d as BorderedRegTextbox;

            if (tbox != null)
            {
                if (tbox.IsMultiline)
                {
                    tbox.TextBox.TextWrapping = TextWrapping.Wrap;
                    tbox.TextBox.VerticalContentAlignment = VerticalAlignment.Top;
                    tbox.emptyStateTextBlock.VerticalAlignment = VerticalAlignment.Top;
                    tbox.emptyStateTextBlock.Margin = new Thickness(5, 3, 0, 0);
                    tbox.TextBox.Padding = new Thickness(3, 3, 0, 0);
                }
                else
                {
                    tbox.TextBox.TextWrapping = TextWrapping.NoWrap;
                    tbox.TextBox.VerticalContentAlignment = VerticalAlignment.Center;
                    tbox.emptyStateTextBlock.VerticalAlignment = VerticalAlignment.Center;
                    tbox.emptyStateTextBlock.Margin = new Thickness(3, 0, 0, 0);
                    tbox.TextBox.Padding = tbox.InnerPadding;
                }
            }
        }

        public static readonly DependencyProperty InnerPaddingProperty =
            DependencyProperty.Register(nameof(InnerPadding), typeof(Thickness), typeof(BorderedRegTextbox), new PropertyMetadata(new Thickness(0)));
        public Thickness InnerPadding
        {
            get { return (Thickness)GetValue(InnerPaddingProperty); }
            set { SetValue(InnerPaddingProperty, value); }
        }

        /// <summary>
        /// This control never sets IsValid itself. Setting it to false turns the border red.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register(nameof(IsValid), typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(true));
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public static readonly DependencyProperty BorderTextboxThicknessProperty =
            DependencyProperty.Register(nameof(BorderTextboxThickness), typeof(int), typeof(BorderedRegTextbox), new PropertyMetadata(2));
        public int BorderTextboxThickness
        {
            get { return (int)GetValue(BorderTextboxThicknessProperty); }
            set { SetValue(BorderTextboxThicknessProperty, value); }
        }

        public static readonly DependencyProperty IsPrefillModeProperty =
            DependencyProperty.Register(nameof(IsPrefillMode), typeof(bool), typeof(BorderedRegTextbox), new PropertyMetadata(false));
        public bool IsPrefillMode
        {
            get { return (bool)GetValue(IsPrefillModeProperty); }
            set { SetValue(IsPrefillModeProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(BorderedRegTextbox), new PropertyMetadata(""));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register(nameof(EmptyStateText), typeof(string), typeof(BorderedRegTextbox), new PropertyMetadata(""));
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        /// <summary>
        /// For both inner boxes, 0 means no length limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register(nameof(MaxLength), typeof(int), typeof(BorderedRegTextbox), new PropertyMetadata(0));
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public BorderedRegTextbox()
        {
            InitializeComponent();
            this.Loaded += BorderedRegTextbox_Loaded;
        }

        private void BorderedRegTextbox_Loaded(object sender, RoutedEventArgs e)
        {
            // The hint is visible by default in XAML. This brings it in line with the content the
            // active box holds at load.
            setVisibilityOfEmptyField();
        }

        /// <summary>
        /// The hint shows only while the active box is empty. Changing IsPasswordBox does not call
        /// this, so the hint keeps its old state until the next edit or load.
        /// </summary>
        private void setVisibilityOfEmptyField()
        {
            bool visible = false;

            if (IsPasswordBox)
            {
                // The length is read from SecurePassword, so the hint check never reads the
                // password as a plain string.
                if (PasswordBox.SecurePassword.Length > 0)
                    visible = false;
                else
                    visible = true;
            }
            else
            {
                if (TextBox.Text.Length > 0)
                    visible = false;
                else
                    visible = true;
            }

            this.emptyStateTextBlock.Visibility = visible ?
                Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Outside password mode this returns an empty SecureString and never the TextBox text, so
        /// callers cannot tell an empty password from the wrong mode.
        /// </summary>
        public SecureString GetPassword()
        {
            if (this.IsPasswordBox)
            {
                return this.PasswordBox.SecurePassword;
            }
            
            return new SecureString();
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Subscribers run before the hint is updated, so they see the hint as it was before
            // this edit. The sender is the inner TextBox, not this control.
            this.TextboxContentChanged?.Invoke(sender, e);
            setVisibilityOfEmptyField();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The sender is the inner PasswordBox. The password content is never copied into Text.
            this.PasswordContentChanged?.Invoke(sender, e);
            setVisibilityOfEmptyField();
        }
    }
}
