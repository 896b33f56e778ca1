/*
 * Hosts access-log content as a modal dialog that reports its result through HostWindow and then
 * raises Closed with false. The host must set HostWindow before any close path runs.
 * ListBox_SizeChanged uses the recursive FindVisualChild search to find the list's ScrollViewer
 * and shows a top border only while the vertical scrollbar is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinGuiV5.Components;
using WinGuiV5.ViewModels;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for AccessLogsWindow.xaml
    /// </summary>
    public partial class AccessLogsWindow : UserControl, IQuestionDialogUserControl
    {
        public int Id { get; } = Components.DialogHelpers.GetId();
        public AccessLogsWindow()
        {
            InitializeComponent();
        }

        public IModalDialogHandler HostWindow { get; set; }

        public event Action<bool> Closed;

        public void Close(ModalDialogResult result)
        {
            // The result goes to the host first, and Closed fires only after that call returns.
            HostWindow.ReportBlockingDialogResultAndClose(result, this);
            Closed?.Invoke(false);
        }

        public void ForceClose(bool blockingClose)
        {
            // blockingClose is ignored, so every forced close reports Exit.
            Close(ModalDialogResult.Exit);
        }

        public bool CanClose()
        {
            return true;
        }

        public int IsTopAligned()
        {
            return 30;
        }

        private void ListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var listbox = sender as ListBox;
            var scrollViewer = FindVisualChild<ScrollViewer>(listbox);

            // When the items overflow and the scrollbar appears, the list gets a 1-unit top border
            // (left, top, right, bottom = 0, 1, 0, 0). Otherwise every side is 0.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                listbox.BorderThickness = new Thickness(0, 1, 0, 0);

            }
            else
            {
                listbox.BorderThickness = new Thickness(0, 0, 0, 0);
            }
        }

        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            // The search is depth-first: each child is tested, then its whole subtree before the
            // next sibling. It returns the first match found, or null if no descendant has the
            // requested type.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
    }
}
