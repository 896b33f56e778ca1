/*
 * Extension methods for Dictionary: one writes every entry to the app logger at debug level, and
 * the other finds a key, removes that pair and returns its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.Utilities.CollectionExtensions
{
    public static class DictionaryExtensions {
        public static void DebugPrint<T, U>(this Dictionary<T, U> dict, string name = "")
        {
            App.Current.Logger.LogDebug((String.IsNullOrEmpty(name) ? "" : name + " ") + "{");
            foreach (KeyValuePair<T, U> entry in dict) {
                App.Current.Logger.LogDebug(String.Format("\t[{0}]: {1}", entry.Key, entry.Value));
            }
            App.Current.Logger.LogDebug("}");
        }

        /// <summary>
        /// Retrieves a value + removes the pair from the dictionary automatically
        /// </summary>
        public static U GetValueAndRemove<T, U>(this Dictionary<T, U> dict, T key)
        {
            // This is a linear scan comparing keys with Equals, not a hash lookup; with no match
            // FirstOrDefault yields a default pair, so the check below returns default(U), for
            // example null for a reference-typed value.
            KeyValuePair<T, U> kvp = dict.FirstOrDefault(x => x.Key.Equals(key));
            if (kvp.Key == null || !kvp.Key.Equals(key)) { return default(U); }

            dict.Remove(kvp.Key);
            return kvp.Value;
        }
    }
}
