/*
 * Describes one entry in the cloud browser: its location, its group header, its selection and
 * drop-hover state, and the actions run on double click or from the details menu.
 */
using System.Windows.Input;
using WinGuiV5.Enums;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserItemViewModel : ISelectedContentOperator
    {
        TresorId TresorId { get; }
        string RelPath { get; }
        string Name { get; }
        bool IsTrash { get; }
        string AutomationId { get; }

        ICommand OpenDetailsMoreContextMenuCommand { get; }

        CloudBrowserGroupType GroupType { get; }
        /// <summary>
        /// Each Sorting member yields a typed key, so a comparer can order items by name, path,
        /// date, sharing, size, lock, data location or first-place flag.
        /// </summary>
        string NameSorting { get; }
        string PathSorting { get; }
        long ModificationDateSorting { get; }
        uint SharingSorting { get; }
        ulong SizeSorting { get; }
        bool LockSorting { get; }
        bool IsFirstSorting { get; }
        string DataLocationSorting { get; }
        bool IsSelected { get; set; }
        bool IsDropHovered { get; set; }
        bool CanBeSelected { get; }
        CanCopyResult CanCopy();
        CanMoveResult CanMove();
        void HandleDoubleClick();
        void OpenDetailsMoreContextMenu();
    }
}
