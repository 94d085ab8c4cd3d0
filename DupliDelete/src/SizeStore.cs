using System;
using System.Collections;

namespace DupliDelete
{
    /// <summary>
    /// A file the scan found.
    /// </summary>
    class SizeData
    {
        public string path;
        public long size;
        public DateTime last_write;
    }

    /// <summary>
    /// Groups the found files by size.
    /// </summary>
    class SizeStore
    {
        private Hashtable by_size = new Hashtable();

        /// <summary>
        /// Returns how many files of this size the store now holds.
        /// </summary>
        public int Add(SizeData value)
        {
            ArrayList group = (ArrayList)by_size[value.size];
            if (group == null)
            {
                group = new ArrayList();
                by_size[value.size] = group;
            }
            group.Add(value);
            return group.Count;
        }

        public ArrayList GetGroup(long size)
        {
            return (ArrayList)by_size[size];
        }

        public void Clear()
        {
            by_size.Clear();
        }
    }

    /// <summary>
    /// A list that holds each value once: adding a value it already holds changes nothing.
    /// </summary>
    class SingleWriteArrayList : ArrayList
    {
        public override int Add(object value)
        {
            if (Contains(value))
                return IndexOf(value);
            return base.Add(value);
        }
    }
}
