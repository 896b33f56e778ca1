using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using App = WinGuiV5.App;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class ObservableCollectionExtensions
    {
        public static void Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // Matches are copied with ToList first, because removing items while Where still
            // enumerates coll would throw. Each Remove raises its own change notification.
            foreach (var item in coll.Where(condition).ToList())
            {
                coll.Remove(item);
            }
        }

        /// <summary>
        /// Adds an item to the <paramref name="collection"/> on the GUI thread. Is safe to call from non-GUI threads.
        /// </summary>
        /// <param name="collection">The collection to operate on.</param>
        /// <param name="item">The item to add to the collection.</param>
        public static void AddOnGui<T>(this ObservableCollection<T> collection, T item) => DispatcherExtensions.RunOnGui(() => collection.Add(item));
    }
}
