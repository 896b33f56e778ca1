using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class CollectionExtensions
    {
        public static bool IsEmpty<T>(this List<T> self) => self.Count == 0;

        /// <summary>
        /// This is the only null-tolerant check here. The IsEmpty and IsNotEmpty overloads
        /// dereference self.
        /// </summary>
        public static bool IsEmptyOrNull<T>(this IList<T> self) => self == null || self.Count == 0;

        public static bool IsNotEmptyOrNull<T>(this List<T> self) => !IsEmptyOrNull(self);

        public static bool IsNotEmpty<T>(this List<T> self) => self.Count > 0;

        public static bool IsNotEmpty<T>(this System.Collections.ObjectModel.ObservableCollection<T> self) => self.Count > 0;

        /// <summary>
        /// Only an index at or past Length gives null, and a negative index reaches GetValue.
        /// </summary>
        public static object GetOrNull(this System.Array self, int index) => (index < self.Length) ? self.GetValue(index) : null;

        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key)
        {
            // A missing key returns default(TValue), which cannot be told apart from a stored
            // default value.
            self.TryGetValue(key, out var value);
            return value;
        }

        public static TValue GetOrAddNew<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key)
            where TValue : new()
        {
            // A new TValue is created and stored only on a miss, so later calls return the same
            // instance.
            if (self.TryGetValue(key, out var value))
            {
                return value;
            }

            value = new TValue();
            self[key] = value;
            return value;
        }

        /// <summary>
        /// Optimization for ISet. Normally in C#, a set does not replace an element if there is an existing equivalent. This method does.
        /// </summary>
        public static void Update<TSource>(this ISet<TSource> source, TSource element)
        {
            // Remove then Add makes the passed instance the stored one, even when the set already
            // held an equal element.
            source.Remove(element);
            source.Add(element);
        }

        /// <summary>
        /// Optimization of Linq First() or Default() and Add() pattern for generic collections, eg. List
        /// </summary>
        /// <param name="predicate">predicate is used in Linq's First()</param>
        /// <param name="factory">factory function to create a new item if the one does not exist</param>
        public static TValue GetOrAddNew<TValue>(this ICollection<TValue> self, System.Func<TValue, bool> predicate, System.Func<TValue> factory)
        {
            var current = self.FirstOrDefault(predicate);
            // For reference types, a null match counts as absent, so the factory's item is added
            // and returned.
            if (current != null)
            {
                return current;
            }

            current = factory();
            self.Add(current);
            return current;
        }

        public static TValue RemoveOrNull<TValue>(this IList<TValue> self, int index)
        {
            // An index at or past Count returns default and leaves the list unchanged.
            if (self.Count <= index)
            {
                return default;
            }

            var value = self[index];
            self.RemoveAt(index);
            return value;
        }

        /// <summary>
        /// This is like ICollection.Remove, but it accept a predicate to remove instead of an item.
        /// ICollection.Remove(item) uses the hash code. This is for removing an item with a predicate function that can be a Linq query as well.
        /// </summary>
        public static void Remove<TValue>(this ICollection<TValue> self, System.Func<TValue, bool> predicate)
        {
            // Only the first matching item is removed.
            var obj = self.FirstOrDefault(predicate);
            self.Remove(obj);
        }

        public static bool IsEmpty<TValue>(this ICollection<TValue> self) => self.Count == 0;

        public static bool IsNotEmpty<TValue>(this ICollection<TValue> self) => self.Count > 0;

        public static async Task ForEachAsync<T>(this List<T> list, System.Func<T, Task> func)
        {
            // Items are awaited one after another, never concurrently. The list must not change
            // while this runs.
            foreach (var item in list)
            {
                await func(item);
            }
        }

        public static async Task SelectAsync<T>(this List<T> list, System.Func<T, Task> func)
        {
            // This behaves the same as ForEachAsync and collects no results.
            foreach (var item in list)
            {
                await func(item);
            }
        }

        /// <summary>
        /// Returns the dictionary, so that an entry can be added where the dictionary is passed on.
        /// </summary>
        public static Dictionary<TKey, TValue> Add<TKey, TValue>(this Dictionary<TKey, TValue> dict, KeyValuePair<TKey, TValue> item)
        {
            dict.Add(item.Key, item.Value);
            return dict;
        }
    }
}
