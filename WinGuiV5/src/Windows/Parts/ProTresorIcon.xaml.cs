/*
 * Icon control that exposes a bindable TresorIconCommand and, from its button Click handler,
 * raises ButtonClicked with the control itself as argument.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input; 

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for ProTresorIcon.xaml
    /// </summary>
    public partial class ProTresorIcon : UserControl
    {
        public static readonly DependencyProperty TresorIconCommandProperty =
            DependencyProperty.Register("TresorIconCommand", typeof(ICommand), typeof(ProTresorIcon), new PropertyMetadata(null));

        public ICommand TresorIconCommand
        {
            get { return (ICommand)GetValue(TresorIconCommandProperty); }
            set { SetValue(TresorIconCommandProperty, value); }
        }

        public event Action<object> ButtonClicked;
        public ProTresorIcon()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the null-conditional call does nothing.
            ButtonClicked?.Invoke(this);
        }
    }
}
