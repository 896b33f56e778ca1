/*
 * Acts as a sortable column header whose click flips a sort direction and reports the change. All
 * settable state lives in dependency properties so markup can bind it. Button_Click reads
 * IsIncreasing, flips it, then passes the old and new values to fireIncreasingChanged, which
 * invokes any IsIncreasingChanged subscribers.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Converters;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for SortingButton.xaml
    /// </summary>
    public partial class SortingButton : UserControl
    {
        public SortingButton()
        {
            this.InitializeComponent();
        }

        public TriBool IsIncreasing
        {
            get => (TriBool)GetValue(IsIncreasingProperty);
            set => SetValue(IsIncreasingProperty, value);
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextrProperty);
            set => SetValue(HeaderTextrProperty, value);
        }

        public bool CanBeSorted
        {
            get => (bool)GetValue(CanBeSortedProperty);
            set => SetValue(CanBeSortedProperty, value);
        }

        public Thickness TextMargin
        {
            get => (Thickness)GetValue(TextMarginProperty);
            set => SetValue(TextMarginProperty, value);
        }

        public bool IsLast
        {
            get => (bool)GetValue(IsLastProperty);
            set => SetValue(IsLastProperty, value);
        }

        public static readonly DependencyProperty IsIncreasingProperty = DependencyProperty.Register("IsIncreasing", typeof(TriBool), typeof(SortingButton), new PropertyMetadata());

        /// <summary>
        /// The field name differs from the registered name "HeaderText", and bindings use the
        /// registered name.
        /// </summary>
        public static readonly DependencyProperty HeaderTextrProperty = DependencyProperty.Register("HeaderText", typeof(string), typeof(SortingButton), new PropertyMetadata(""));

        public static readonly DependencyProperty CanBeSortedProperty = DependencyProperty.Register("CanBeSorted", typeof(bool), typeof(SortingButton), new PropertyMetadata(true));

        public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(SortingButton), new PropertyMetadata(new Thickness(10, 0, 0, 0)));

        public static readonly DependencyProperty IsLastProperty = DependencyProperty.Register("IsLast", typeof(bool), typeof(SortingButton), new PropertyMetadata(false));

        /// <summary>
        /// Raised only from the click path, not when code or a binding assigns IsIncreasing
        /// directly.
        /// </summary>
        public event TriBoolChangedEventHandler IsIncreasingChanged;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Captured first because the next line overwrites the property, and subscribers need
            // the prior state.
            var old = IsIncreasing;

            // Only True maps to False; every other value, including a third state, becomes True,
            // so a first click from an unsorted header sorts increasing.
            IsIncreasing = IsIncreasing == TriBool.True ? TriBool.False : TriBool.True;

            fireIncreasingChanged(old, IsIncreasing);
        }

        private void fireIncreasingChanged(TriBool old, TriBool newVal)
        {
            // Copying to a local means the null check and the call use the same delegate, even if
            // a handler unsubscribes in between.
            TriBoolChangedEventHandler h = IsIncreasingChanged;
            if (h != null)
            {
                h(this, new TriBoolChangedEventArgs(old, newVal));
            }
        }

        /// <summary>
        /// Nested in the class, so outside code names it as
        /// SortingButton.TriBoolChangedEventHandler.
        /// </summary>
        public delegate void TriBoolChangedEventHandler(object sender, TriBoolChangedEventArgs arg);
    }
}
