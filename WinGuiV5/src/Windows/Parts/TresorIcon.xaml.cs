/*
 * Tresor icon control whose code-behind only loads its XAML and exposes TresorIconCommand as a
 * bindable dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input; 

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for TresorIcon.xaml
    /// </summary>
    public partial class TresorIcon : UserControl
    {
        /// <summary>
        /// Defaults to null, so no command is available until one is bound or set.
        /// </summary>
        public static readonly DependencyProperty TresorIconCommandProperty =
            DependencyProperty.Register("TresorIconCommand", typeof(ICommand), typeof(TresorIcon), new PropertyMetadata(null));

        public ICommand TresorIconCommand
        {
            get { return (ICommand)GetValue(TresorIconCommandProperty); }
            set { SetValue(TresorIconCommandProperty, value); }
        }

        public TresorIcon()
        {
            InitializeComponent();
        }
    }
}
