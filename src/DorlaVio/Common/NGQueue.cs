/*
 * Implements a first-in-first-out queue on a List by inserting new items at index 0 and taking
 * them from the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorlaVio.Common
{
    public class NGQueue<T> : List<T>
    {
        public NGQueue()
        {
            
        }

        public void Enqueue(T item)
        {
            Insert(0, item);
        }	

        public T Dequeue()
        {
            // The oldest item sits at the last index; on an empty queue this indexer throws
            // ArgumentOutOfRangeException.
            T lastItem = this[this.Count-1];
            RemoveAt(this.Count-1);
            return lastItem;
        }

        public T Peek()
        {
            return this[this.Count-1];
        }	

        public T PeekLastInLine()
        {
            return this[0];
        }

        public List<T> QueueOrderedList
        {
            get 
            {
                List<T> lst = new List<T>();
                // Walks backward so the copy starts with the next item out; enqueueing a then b
                // stores [b, a] but returns [a, b].
                for (int i = Count - 1; i >= 0; i--)
                {
                    lst.Add(this[i]);
                }
                
                return lst;
            }
        }
    }
}
