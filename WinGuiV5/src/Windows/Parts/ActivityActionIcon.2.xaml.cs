/*
 * Declares a control whose only state is a bindable command, FileCommand. Its constructor just
 * loads the markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows.Parts {
    /// <summary>
    /// Interaction logic for ActivityActionIcon.xaml
    /// </summary>
    public partial class ActivityActionIcon : UserControl {
        /// <summary>
        /// No metadata is given, so the value stays null until a binding or setter supplies one.
        /// </summary>
        public static readonly DependencyProperty FileCommandProperty = DependencyProperty.Register(nameof(FileCommand), typeof(ICommand), typeof(ActivityActionIcon));

        public ICommand FileCommand {
            get { return (ICommand)GetValue(FileCommandProperty); }
            set { SetValue(FileCommandProperty, value); }
        }
        public ActivityActionIcon() {
            InitializeComponent();
        }
    }
}
