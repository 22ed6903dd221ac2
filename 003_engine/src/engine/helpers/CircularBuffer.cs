/*
 * Keeps at most MaxSize items of type T in a list, dropping the oldest when Add would go over that
 * size. All other IList members pass straight to the inner list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace engine.helpers
{
    public class CircularBuffer<T> : IList<T>
    {
        List<T> items_ = new List<T>();

        public CircularBuffer(uint maxSize)
        {
            // A size of zero would leave Add nothing to keep, so it is rejected.
            if (maxSize == 0)
                throw new ArgumentException();

            MaxSize = maxSize;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items_.GetEnumerator();
        }

        /// <summary>
        /// Hands out the inner list itself, so changes made through it skip the MaxSize check.
        /// </summary>
        public List<T> Items
        {
            get { return items_; }
        }

        public uint MaxSize { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return items_.GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return items_.IndexOf(item);
        }

        /// <summary>
        /// Insert and the indexer setter don't check MaxSize, so only Add keeps Count within it.
        /// </summary>
        public void Insert(int index, T item)
        {
            items_.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            items_.RemoveAt(index);
        }

        public T this[int index]
        {
            get { return items_[index]; }
            set { items_[index] = value; }
        }

        public void Add(T item)
        {
            // With MaxSize 3, adding a, b, c, d removes a at index 0 and leaves b, c, d, so the
            // oldest item is always the one dropped.
            if (items_.Count >= MaxSize)
                items_.RemoveAt(0);

            items_.Add(item);
        }

        public void Clear()
        {
            items_.Clear();
        }

        public bool Contains(T item)
        {
            return items_.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items_.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return items_.Remove(item);
        }

        public int Count
        {
            get { return items_.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
    }
}
