/*
 * Entries compare by Priority alone, through ItemBaseData.CompareTo; SequenceId plays no part in
 * ordering.
 */
using System;

namespace Gameplay
{
    public sealed class SortableEntry : ObClassBase, IComparable<SortableEntry>
    {
        public ItemBaseData Priority;
        public uint SequenceId;

        public int CompareTo(SortableEntry other)
        {
            return Priority.CompareTo(other.Priority);
        }
    }
}
