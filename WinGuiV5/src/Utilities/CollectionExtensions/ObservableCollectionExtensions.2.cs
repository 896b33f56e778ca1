/*
 * Adds two ObservableCollection helpers: one removes every item that satisfies a predicate, and
 * the other adds an item inside a delegate passed to DispatcherExtensions.RunOnGui.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WinGuiV5.Utilities.CollectionExtensions {
    public static class ObservableCollectionExtensions {
        /// <summary>
        /// Removes all items matching the condition
        /// </summary>
        public static void Remove<T>(this ObservableCollection<T> coll, Func<T, Boolean> condition) {
            // ToList snapshots the matches first, because removing from the collection while Where
            // is still enumerating it would throw.
            foreach (T itemÜ in coll.Where(condition).ToList()) {
                coll.Remove(itemÜ);
            }
        }

        public static void AddOnGui<T>(this ObservableCollection<T> collection, T item) {
            DispatcherExtensions.RunOnGui(() => {
                collection.Add(item);
            });
        }
    }
}
