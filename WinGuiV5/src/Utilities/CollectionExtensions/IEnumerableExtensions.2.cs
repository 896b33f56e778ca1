/*
 * These standalone helpers share no state: they turn sequences into collections, filter or act on
 * elements, test whether one sequence's items all occur in another, and build inclusive integer
 * ranges.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class IEnumerableExtensions {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection) {
            return new ObservableCollection<T>(collection);
        }

        public static IEnumerable<TResult> SelectNotNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector) {
            // Nulls are dropped only after the selector runs, so the selector still sees every
            // source element, and nothing is evaluated until the result is enumerated.
            return source.Select(selector).Where(result => result != null);
        }

        public static HashSet<TSource> ToHashSet<TSource>(this IEnumerable<TSource> source) {
            return new HashSet<TSource>(source);
        }

        public static void ForEach<TSource>(this IEnumerable<TSource> items, Action<TSource> action) {
            // Unlike SelectNotNull, this runs at once, calling action on each item in order.
            foreach(var itemÜ in items) {
                action(itemÜ);
            }
        }

        /// <summary>Test if every element of the first IEnumerable is contained in the second</summary>
        /// <param name="a">first IEnumerable</param>
        /// <param name="b">second IEnumerable</param>
        /// <returns> return true if no element of a is missing from b</returns>
        public static bool ItemsAreEqual<T>(this IEnumerable<T> a,IEnumerable<T> b )
        {
           // Except is a set difference, so duplicates and extra items in b don't matter:
           // a={1,1,2} and b={2,1,3} gives true.
           return a.Except(b).ToList().Count == 0 ;
        }

        public static IEnumerable<int> GetNumbersRange(int from, int to) {
            if (to < 0) {
                throw new ArgumentOutOfRangeException("to", (int)to, "GetNumbersRange does not work for negative numbers");
            }
            if (from < 0) {
                throw new ArgumentOutOfRangeException("from", (int)from, "GetNumbersRange does not work for negative numbers");
            }
            if(to < from) {
                throw new ArgumentException("From is larger than to");
            }
            // Both bounds are inclusive: from=2 and to=4 yields 2, 3, 4, and from equal to to
            // yields a single number.
            List<int> result = new List<int>();
            for (int i = from; i <= to; i++) {
                result.Add(i);
             }
            return result;
        }
    }
}
