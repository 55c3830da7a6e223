/*
 * Holds unique items in insertion order by pairing two structures. A linked list keeps the order
 * and backs enumeration and Count. A dictionary maps each item to its list node, giving Contains,
 * Add and Remove constant-time lookup and unlinking. Add and Remove update both structures
 * together, so they always hold the same items.
 */
using System.Collections;
using System.Collections.Generic;

namespace cakeslice
{
    public class LinkedSet<T> : IEnumerable<T>
    {
        private LinkedList<T> list;

        private Dictionary<T, LinkedListNode<T>> dictionary;

        public LinkedSet()
        {
            list = new LinkedList<T>();

            dictionary = new Dictionary<T, LinkedListNode<T>>();
        }

        /// <summary>
        /// The comparer decides which items count as duplicates.
        /// </summary>
        public LinkedSet(IEqualityComparer<T> comparer)
        {
            list = new LinkedList<T>();

            dictionary = new Dictionary<T, LinkedListNode<T>>(comparer);
        }

        /// <summary>
        /// A duplicate returns false and keeps its old position; an item only moves to the end if
        /// it is removed and added again.
        /// </summary>
        public bool Add(T t)
        {
            if (dictionary.ContainsKey(t))
                return false;

            LinkedListNode<T> node = list.AddLast(t);

            dictionary.Add(t, node);

            return true;
        }

        public bool Remove(T t)
        {
            LinkedListNode<T> node;

            if (dictionary.TryGetValue(t, out node))
            {
                dictionary.Remove(t);
                list.Remove(node);
                return true;
            }
            return false;
        }

        public void Clear()
        {
            list.Clear();
            dictionary.Clear();
        }

        public bool Contains(T t)
        {
            return dictionary.ContainsKey(t);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
