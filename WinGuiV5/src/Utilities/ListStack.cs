/*
 * Implements a last-in-first-out stack on top of a List, adding removal by index or by value,
 * which Stack<T> lacks.
 */
using System.Collections;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// The top of the stack is the last list element. Enumeration therefore runs from bottom to
    /// top, the reverse of Stack&lt;T&gt;.
    /// </summary>
    public class ListStack<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count { get { return _items.Count; } }

        public void Push(T item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// On an empty stack, Pop and Peek return default instead of throwing, so with a reference
        /// type null is ambiguous.
        /// </summary>
        public T Pop()
        {
            if (_items.Count > 0)
            {
                var returnItem = _items[_items.Count - 1];
                _items.RemoveAt(_items.Count - 1);
                return returnItem;
            }
            return default;
        }

        public T Peek()
        {
            return _items.Count > 0 ? _items[_items.Count - 1] : default;
        }

        public void RemoveAt(int itemAtPosition)
        {
            // Index 0 is the bottom of the stack, not the top.
            _items.RemoveAt(itemAtPosition);
        }

        public bool Remove(T item)
            => _items.Remove(item);

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
