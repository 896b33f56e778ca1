/*
 * Messenger message for a selection change that carries one of two payloads, a selected item or a
 * global selected skeleton. Each constructor leaves the other null, so receivers must check which
 * one is set.
 */
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.MessengerMessages
{
    public class SelectionChanged : MessageBase
    {
        public GlobalSelectedSkeleton GlobalSelectedSkeleton { get; }

        public ISelectedContentOperator SelectedItem { get; }

        public SelectionChanged(ISelectedContentOperator selectedItem)
        {
            SelectedItem = selectedItem;
            GlobalSelectedSkeleton = null;
        }

        public SelectionChanged(GlobalSelectedSkeleton globalSelectedSkeleton)
        {
            SelectedItem = null;
            GlobalSelectedSkeleton = globalSelectedSkeleton;
        }
    }
}
