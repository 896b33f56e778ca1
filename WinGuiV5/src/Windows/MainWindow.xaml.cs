/*
 * Ties the main window's lifecycle to services resolved from SimpleIoc: the navigation service
 * receives fullSizeControl as its sub-page host on construction and on every Loaded, and releases
 * it on Unloaded, while assigning a non-null DataContext asks the window service to extend the
 * window.
 */
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindowViewModel Vm
        {
            // The as-cast yields null when DataContext is unset or not a MainWindowViewModel.
            get { return DataContext as MainWindowViewModel; }
        }

        public MainWindow()
        {
            InitializeComponent();

            Loaded += MainWindow_Loaded;
            Unloaded += MainWindow_Unloaded;
            DataContextChanged += MainWindow_DataContextChanged;

            Model = new MainModel();

            // Loaded repeats this registration, so a window that is unloaded and loaded again gets
            // its host back after Unloaded reset it.
            InitializeSubPageHost();
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            fullSizeControl.Content = null;
            SimpleIoc.Default.GetInstance<INavigationService>().ResetSubPageHost();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeSubPageHost();
        }

        private void InitializeSubPageHost()
        {
            SimpleIoc.Default.GetInstance<INavigationService>().InitializeSubPageHost(fullSizeControl);
        }

        private void MainWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A cleared DataContext is ignored.
            if (e.NewValue == null) return;
            SimpleIoc.Default.GetInstance<IWindowService>().ExtendToAdditionalShrinked();
        }
    }
}
