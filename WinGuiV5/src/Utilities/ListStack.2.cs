/*
 * A stack kept in a List<T> whose last element is the top. Unlike Stack<T>, Pop and Peek return
 * default(T) on an empty stack instead of throwing. Items can also be removed from the middle, and
 * enumeration runs from bottom to top in push order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    public class ListStack<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count => _items.Count;

        public void Push(T item)
        {
            _items.Add(item);
        }

        public T Pop()
        {
            if (_items.Count > 0)
            {
                var item = _items[_items.Count - 1];
                _items.RemoveAt(_items.Count - 1);
                return item;
            }
            return default(T);
        }

        public T Peek()
        {
            if (_items.Count > 0)
            {
                return _items[_items.Count - 1];
            }
            return default(T);
        }

        /// <summary>
        /// The position counts from the bottom: 0 is the oldest pushed item and Count - 1 is the
        /// top.
        /// </summary>
        public void RemoveAt(int itemAtPosition)
        {
            _items.RemoveAt(itemAtPosition);
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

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
