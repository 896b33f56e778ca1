using System;
using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Prints debugging information about the Dictionary to the console using LogDebug.
        /// </summary>
        /// <param name="dict">The dictionary in question.</param>
        /// <param name="name">The name that will appear in the debug output.</param>
        public static void DebugPrint<T, U>(this Dictionary<T, U> dict, string name = "")
        {
            // The doubled braces print a literal "{". The name and a space are printed only when a
            // name is given.
            App.Current.Logger.LogDebug($"{(string.IsNullOrEmpty(name) ? "" : name + " ")}{{");
            foreach (var item in dict)
            {
                App.Current.Logger.LogDebug($"\t[{item.Key}]: {item.Value}");
            }

            App.Current.Logger.LogDebug("}");
        }

        /// <summary>
        /// Gets the item of the specified IDictionary with the specified key and removes it.
        /// </summary>
        /// <param name="dict">The dictionary to get and remove the value from.</param>
        /// <param name="key">The key of the value to get and remove.</param>
        /// <returns>The value with the specified key. If there is no such key, the function returns the default value of TValue.</returns>
        public static U GetValueAndRemove<T, U>(this Dictionary<T, U> dict, T key)
        {
            // This is a linear scan using the key's Equals, not the dictionary's comparer. On a
            // miss FirstOrDefault yields a default pair, which the null and Equals checks turn
            // into a default return.
            var item = dict.FirstOrDefault(x => x.Key.Equals(key));
            if (item.Key == null || !item.Key.Equals(key))
            {
                return default;
            }

            // The entry is removed only after its value has been read.
            dict.Remove(item.Key);
            return item.Value;
        }
    }
}
