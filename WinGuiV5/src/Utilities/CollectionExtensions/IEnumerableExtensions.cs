using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class IEnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection) => new ObservableCollection<T>(collection);

        /// <summary>
        /// Nulls are filtered after projection, so for value-type results nothing is dropped.
        /// </summary>
        public static IEnumerable<TResult> SelectNotNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector) => source.Select(selector).Where(result => result != null);

        /// <summary>
        /// Exhausts source by executing action on each of its elements.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="items">A sequence of values.</param>
        /// <param name="action">Action to perform on each element. The element is not modified by the action. Side effects in Action might change elements.</param>
        public static void ForEach<TSource>(this IEnumerable<TSource> items, Action<TSource> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// This is true when every distinct item of a also occurs in b. Counts and items found only
        /// in b are ignored, so [1,1] and [1,2] give true.
        /// </summary>
        public static bool ItemsAreEqual<T>(this IEnumerable<T> a, IEnumerable<T> b) => a.Except(b).ToList().Count == 0;

        /// <param name="from">inclusive</param>
        /// <param name="to">inclusive</param>
        public static IEnumerable<int> GetNumbersRange(int from, int to)
        {
            // to is checked before from, so when both are negative the exception names to.
            if (to < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(to), to, "GetNumbersRange does not work for negative numbers");
            }

            if (from < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(from), from, "GetNumbersRange does not work for negative numbers");
            }

            if (to < from)
            {
                throw new ArgumentException("From is larger than to");
            }

            // The list is built eagerly, and both ends are included: (2, 4) gives 2, 3, 4, and (3,
            // 3) gives only 3.
            var list = new List<int>();
            for (var i = from; i <= to; i++)
            {
                list.Add(i);
            }

            return list;
        }

        /// <summary>
        /// This is like Distinct(), but specifies based on what we want to get distinct elements.
        /// </summary>
        /// <param name="enumerable"> The enumerable we want to get distinct elements from </param>
        /// <param name="keySelector"> Distinct will only contain one element with same KeySelector </param>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector) => enumerable.GroupBy(keySelector).Select(grp => grp.First());
    }
}
