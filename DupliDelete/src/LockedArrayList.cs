using System.Collections;

namespace DupliDelete
{
    /// <summary>
    /// Appends and indexed reads and writes lock on this list instance, so callers locking the
    /// same list share one monitor.
    /// </summary>
    class LockedArrayList : ArrayList
    {
        /// <summary>
        /// Returns the index at which the record was stored.
        /// </summary>
        public int Add(SizeData value)
        {
            lock (this)
            {
                return (base.Add(value));
            }
        }
        public new SizeData this[int index]
        {
            get
            {
                lock (this)
                {
                    return (SizeData)base[index];
                }
            }
            set
            {
                lock (this)
                {
                    base[index] = value;
                }
            }
        }
    }
}
