/*
 * Maps each first key to a stack of dictionaries, so a value can be temporarily shadowed and later
 * restored. Assigning through the indexer or Add pushes a new layer, reading gives the top layer,
 * and Pop discards the top. For example, this[k] = A, then this[k] = B, then this[k] gives B;
 * after Pop(k), this[k] gives A.
 */
using System.Collections;
using System.Collections.Generic;

namespace WinGuiV5.Utilities {

   
    internal class StackedValueDictionary<TKey1, TKey2, TValue> {
        private Stack<Dictionary<TKey2, TValue>> _get(TKey1 key) {
            if (!dictionary.ContainsKey(key)) return null;

            return dictionary[key];
        }

        readonly Dictionary<TKey1, Stack<Dictionary<TKey2, TValue>>> dictionary = new Dictionary<TKey1, Stack<Dictionary<TKey2, TValue>>>();


        public void Add(KeyValuePair<TKey1, Dictionary<TKey2, TValue>> item) {
            this[item.Key] = item.Value;
        }

        public void Add(TKey1 key, Dictionary<TKey2, TValue> value) {
            this[key] = value;
        }

        public bool ContainsKey(TKey1 key) {
            // A key whose layers were all popped stays in the map but reports false here.
            return _get(key)?.Count > 0;
        }

        public bool Remove(TKey1 key) {
            // Remove drops every layer of the key at once, unlike Pop.
            return dictionary.Remove(key);
        }

        public void Pop(TKey1 key) {
            // For a key that is present but has no layers left, Stack.Pop throws
            // InvalidOperationException. An unknown key does nothing.
            _get(key)?.Pop();
        }

        public Dictionary<TKey2, TValue> this[TKey1 key] {
            // An unknown key gives null. A present key with an empty stack makes Peek throw
            // InvalidOperationException.
            get => _get(key)?.Peek();

            set {
                if (!dictionary.ContainsKey(key)) {
                    dictionary[key] = new Stack<Dictionary<TKey2, TValue>>();
                }

                _get(key)?.Push(value);
            }
        }

    }
}
