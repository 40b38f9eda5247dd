/*
 * Keeps items in insertion order in _myList and, while _sorted is set, presents them through
 * sortList, a permutation of storage indices that indexed reads and writes, searches, copies and
 * enumeration go through. Sorting is deferred: a caller stores simpleSorter, optionally with
 * sorters, and the next resolving access builds and sorts the permutation. Add, Insert, Remove,
 * RemoveAt and AddRange drop the view and return to storage order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Renlalor.LinqLite
{
    /// <summary>
    /// Non-generic base whose static fields publish the sort state of whichever list is resolving
    /// its sorters; being static, they are shared by every LinqList&lt;T&gt; instance.
    /// </summary>
    public class LinqList
    {
        public static int SorterCount;
        public static List<IComparer<int>> CurrentSorters;
        public static bool Complex;

        /// <summary>
        /// Lets code holding only the base type read the item count; the base itself reports zero.
        /// </summary>
        public virtual int Size { get { return 0; } }
    }

    public class LinqList<T> : LinqList, IList<T>, IList
    {
        /// <summary>
        /// Pending secondary sort state, counted into SorterCount during a resolve and cleared
        /// afterwards.
        /// </summary>
        public List<IComparer<int>> sorters = new List<IComparer<int>>();
        /// <summary>
        /// A non-null value marks a pending sort; ResolveSorters sorts indices with it and then
        /// sets it back to null.
        /// </summary>
        public IComparer<int> simpleSorter;
        /// <summary>
        /// Permutation of _myList indices, meaningful only while _sorted is true; view position i
        /// maps to _myList[sortList[i]].
        /// </summary>
        public List<int> sortList = new List<int>();

        readonly List<T> _myList = new List<T>();
        bool _sorted;

        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        object IList.this[int index] { get { ResolveSorters(); return _myList[_sorted ? sortList[index] : index]; } set { ResolveSorters(); _myList[_sorted ? sortList[index] : index] = (T)value; } }
        int ICollection.Count { get { return _myList.Count; } }
        bool ICollection.IsSynchronized { get { return ((ICollection)_myList).IsSynchronized; } }
        object ICollection.SyncRoot { get { return ((ICollection)_myList).SyncRoot; } }
        public override int Size { get { return _myList.Count; } }

        public T this[int index]
        {
            // Example: _myList [c, a, b] with sortList [1, 2, 0] gives this[0] = a and this[2] =
            // c.
            get { ResolveSorters(); return _myList[_sorted ? sortList[index] : index]; }
            set { ResolveSorters(); _myList[_sorted ? sortList[index] : index] = value; }
        }

        public int Count { get { return _myList.Count; } }
        public bool IsReadOnly { get { return false; } }

        public IEnumerable<T> GetList()
        {
            ResolveSorters();
            return this;
        }

        /// <summary>
        /// A second call on a sorted view reverses sortList again, restoring the prior order. A
        /// pending sort is resolved first, so it is the sorted view that is reversed.
        /// </summary>
        public void Reverse()
        {
            ResolveSorters();
            if (_sorted)
            {
                // The current order is copied backwards into a new pooled list and the old one is
                // handed to Recycler, so [1, 2, 0] becomes [0, 2, 1].
                var temp = Recycler.New<List<int>>(-1);
                temp.Capacity = sortList.Capacity;
                for (int i = sortList.Count - 1; i >= 0; i--)
                {
                    temp.Add(sortList[i]);
                }
                Recycler.Dispose(sortList);
                sortList = temp;
            }
            else
            {
                // With no view, the reversal is built straight from storage: three items give
                // sortList [2, 1, 0].
                sortList.Clear();
                sortList.Capacity = _myList.Count;
                for (int i = _myList.Count - 1; i >= 0; i--)
                {
                    sortList.Add(i);
                }
                _sorted = true;
            }
        }

        void ResolveSorters()
        {
            // Without a pending simpleSorter the current view, sorted or not, is kept as it is.
            if (simpleSorter == null)
                return;

            // The statics are set only around the Sort call, so a comparer that receives bare
            // indices can reach this list's sorters while it runs.
            SorterCount = sorters.Count;
            CurrentSorters = sorters;

            // Capacity only grows, so a list that was larger before keeps its buffer.
            sortList.Capacity = sortList.Capacity < _myList.Count ? _myList.Count : sortList.Capacity;
            sortList.Clear();

            // Starting from identity indices 0..n-1, Sort reorders indices rather than items,
            // leaving _myList untouched.
            for (int i = 0, ii = _myList.Count; i < ii; ++i)
            {
                sortList.Add(i);
            }
            Complex = SorterCount > 0;
            sortList.Sort(simpleSorter);

            // Clearing the pending state lets later accesses reuse this permutation until a
            // structural change drops it.
            _sorted = true;
            sorters.Clear();
            CurrentSorters = null;
            simpleSorter = null;
            SorterCount = 0;
        }

        public int IndexOf(T item)
        {
            ResolveSorters();

            for (int i = 0; i < _myList.Count; i++)
            {
                // The value returned is the position within the view, not the storage index.
                var current = _sorted ? sortList[i] : i;

                if (_myList[current].Equals(item))
                {
                    return i;
                }
            }

            return -1;
        }

        public void Insert(int index, T item)
        {
            // index addresses storage order, which becomes the visible order once the view is
            // dropped.
            _sorted = false;
            sortList.Clear();
            _myList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            // The view position is translated to a storage index before the view is cleared.
            _myList.RemoveAt(_sorted ? sortList[index] : index);
            _sorted = false;
            sortList.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            ResolveSorters();
            var ret = Recycler.New<ListEnum>();
            // index starts at -1, before the first element, and count records the size at the time
            // of this call.
            ret.index = -1;
            ret.list = this;
            ret.count = Count;
            return ret;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            ResolveSorters();
            var ret = Recycler.New<ListEnum>();
            ret.index = -1;
            ret.list = this;
            ret.count = Count;
            return ret;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            ResolveSorters();
            var ret = Recycler.New<ListEnum<T>>();
            ret.index = -1;
            ret.list = this;
            ret.count = Count;
            return ret;
        }

        /// <summary>
        /// Drops the view like the other structural changes, so the new item is reached.
        /// </summary>
        public void Add(T item)
        {
            _sorted = false;
            sortList.Clear();
            _myList.Add(item);
        }

        public void Clear()
        {
            _myList.Clear();
            // Pending sorters are discarded as well, so no sort is applied to items added later.
            sorters.Clear();
            sortList.Clear();
            _sorted = false;
            simpleSorter = null;
        }

        public bool Contains(T item)
        {
            // Membership does not depend on order, so no pending sort is resolved.
            return _myList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            ResolveSorters();
            if (!_sorted)
            {
                _myList.CopyTo(array, arrayIndex);
            }
            else
            {
                // sortList covers every item, because each structural change clears the view, so
                // the loop can run over the storage count.
                int length = _myList.Count;
                for (int i = 0; i < length; i++)
                {
                    array[i + arrayIndex] = _myList[sortList[i]];
                }
            }
        }

        public bool Remove(T item)
        {
            _sorted = false;
            // The view is dropped even when the item is absent and false is returned.
            sortList.Clear();
            return _myList.Remove(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            _sorted = false;
            sortList.Clear();
            _myList.AddRange(items);
        }

        public void Dispose() { }

        int IList.Add(object value)
        {
            Add((T)value);
            // The view was just dropped, so the storage index of the appended item is also its
            // visible position.
            return _myList.Count - 1;
        }

        void IList.Clear()
        {
            Clear();
        }

        bool IList.Contains(object value)
        {
            return _myList.Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            Remove((T)value);
        }

        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // The cast throws InvalidCastException when array is not a T[].
            CopyTo((T[])array, index);
        }
    }
}
