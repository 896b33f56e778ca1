/*
 * Code-behind for an icon control whose only addition is a FileCommand dependency property, so a
 * parent or its markup can bind the ICommand the icon should trigger.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for ActivityActionIcon.xaml
    /// </summary>
    public partial class ActivityActionIcon : UserControl
    {

        public ActivityActionIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// FileCommand reads as null until a caller binds or sets a command.
        /// </summary>
        public static readonly DependencyProperty FileCommandProperty = DependencyProperty.Register("FileCommand", typeof(ICommand), typeof(ActivityActionIcon), new PropertyMetadata(null));

        public ICommand FileCommand
        {
            get { return (ICommand)GetValue(FileCommandProperty); }
            set { SetValue(FileCommandProperty, value); }
        }
    }
}
