/*
 * Keeps a stack of inner dictionaries for each outer key. Add and the indexer setter push a new
 * dictionary on top, the getter and Pop work on the top entry, and Remove drops the whole stack
 * for that key.
 */
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    internal class StackedValueDictionary<TKey1, TKey2, TValue>
    {
        private readonly Dictionary<TKey1, Stack<Dictionary<TKey2, TValue>>> dictionary = new Dictionary<TKey1, Stack<Dictionary<TKey2, TValue>>>();

        public void Add(KeyValuePair<TKey1, Dictionary<TKey2, TValue>> item)
        {
            this[item.Key] = item.Value;
        }

        public void Add(TKey1 key, Dictionary<TKey2, TValue> value)
        {
            this[key] = value;
        }

        public bool ContainsKey(TKey1 key)
        {
            return _get(key) != null && _get(key).Count > 0;
        }

        public bool Remove(TKey1 key)
        {
            return dictionary.Remove(key);
        }

        public void Pop(TKey1 key)
        {
            _get(key)?.Pop();
        }

        private Stack<Dictionary<TKey2, TValue>> _get(TKey1 key)
        {
            return dictionary.ContainsKey(key)
                 ? dictionary[key]
                 : null;
        }

        public Dictionary<TKey2, TValue> this[TKey1 key]
        {
            // Returns null for an unknown key. A key whose stack Pop has emptied stays present,
            // and Stack<T>.Peek throws on it; ContainsKey can rule this out because it checks
            // Count.
            get => _get(key)?.Peek();
            set
            {
                if (!dictionary.ContainsKey(key))
                {
                    dictionary[key] = new Stack<Dictionary<TKey2, TValue>>();
                }
                _get(key)?.Push(value);
            }
        }
    }
}
