using System;
using System.Collections.Generic;

namespace WinGuiV5.Utilities.CollectionExtensions {
    public static class CollectionExtensions {

        /// <summary>
        /// Checks if the collection is empty
        /// </summary>
        /// <returns>True if the collection's size is 0!</returns>
        /// <exception cref="NullReferenceException">If the collection is null</exception>
        public static bool IsEmpty<T>(this List<T> self) {
            return self.Count == 0;
        }

        /// <summary>
        /// Checks if the collection is empty or null
        /// </summary>
        /// <returns>True if the collection's size is 0 or the collection is null!</returns>
        public static bool IsEmptyOrNull<T>(this List<T> self) {
            return self == null || self.IsEmpty();
        }

        /// <returns>True if the collection is not null and its size is larger than 0!</returns>
        public static bool IsNotEmptyOrNull<T>(this List<T> self) {
            return !(self.IsEmptyOrNull());
        }

        /// <summary>
        /// Checks if the collection is not empty
        /// </summary>
        /// <returns>True if the collection's size is larger than 0!</returns>
        /// <exception cref="NullReferenceException">If the collection is null</exception>
        public static bool IsNotEmpty<T>(this List<T> self) {
            return self.Count > 0;
        }

        /// <summary>
        /// An index at or past the end gives null instead of an exception. A null element also
        /// gives null.
        /// </summary>
        public static object GetOrNull(this Array self, int index) {
            if(index < self.Length) {
                return self.GetValue(index);
            }
            return null;
        }

        /// <summary>
        /// A missing key gives default(TValue), so for value types a zero cannot be told apart from
        /// an absent key.
        /// </summary>
        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key) {
            TValue value;
            self.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Add never replaces an equal element, so removing first makes the set keep the new
        /// instance.
        /// </summary>
        public static void Update<TSource>(this ISet<TSource> source, TSource element) {
            source.Remove(element);
            source.Add(element);
        }
    }
}
