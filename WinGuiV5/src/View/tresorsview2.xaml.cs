/*
 * Code-behind for a cloud browser sub-page. It creates its own view model and hands its toolbar to
 * the base class. Its key and drag-and-drop handlers pass each event on unchanged to the matching
 * base method.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Home;
using WinGuiV5.Windows;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;

namespace WinGuiV5.View
{
    public partial class TresorsView2 : CloudBrowserViewBase
    {
        protected override TresorsPage2ViewModel ViewModel { get; }

        protected override CloudBrowserToolbar GetToolbar() => Toolbar;

        public TresorsView2()
        {
            InitializeComponent();
            IsSubPage = true;
            // GetNewInstance returns a fresh view model from the container rather than a shared
            // one, so each view has its own state; the same object becomes both the DataContext
            // and ViewModel.
            DataContext = ViewModel = SimpleIoc.Default.GetNewInstance<TresorsPage2ViewModel>();
        }

        private void TresorsView2_OnKeyUp(object sender, KeyEventArgs e) => OnKeyUp(sender, e);

        private void TresorsView2_OnKeyDown(object sender, KeyEventArgs e) => OnKeyDown(sender, e);

        private void TresorsView2_OnDrop(object sender, DragEventArgs e) => OnDrop(sender, e);

        private void TresorsView2_OnDragOver(object sender, DragEventArgs e) => OnDragOver(sender, e);

        private void TresorsView2_OnDragLeave(object sender, DragEventArgs e) => OnDragLeave(sender, e);
    }
}
