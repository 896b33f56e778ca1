using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace WinGuiV5.Utilities.Observables
{
    /// <summary>
    /// An ObservableCollection that adds or removes many items with one Reset notification instead
    /// of one notification per item.
    /// </summary>
    public class ObservableCollectionFast<T> : ObservableCollection<T>
    {
        public ObservableCollectionFast()
        {
        }

        public ObservableCollectionFast(IEnumerable<T> collection) : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            // Throws if the collection is changed from a CollectionChanged handler while more than
            // one handler is attached.
            CheckReentrancy();
            var added = false;
            // The snapshot lets the caller pass this collection itself or a lazy query over it.
            foreach (var item in items.ToList())
            {
                Items.Add(item);
                added = true;
            }
            // An empty input raises no notification.
            if (added)
                NotifyReset();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            var removed = false;
            // Each call removes one occurrence, and items not present are ignored.
            foreach (var item in items.ToList())
                removed |= Items.Remove(item);
            if (removed)
                NotifyReset();
        }

        private void NotifyReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the indexer name that bindings watch.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
