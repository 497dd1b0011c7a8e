/*
 * Keeps a growable list of integer member ids for one data property, with append, remove and
 * membership lookup. Only the first _size slots are live. MemberIds exposes the whole backing
 * array, which may be longer than the live part.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Infragistics.Olap.FlatData
{
    public class DataPropertyMetadata
    {
        #region fields
        private int[] _ids;
        /// <summary>
        /// Number of live ids; slots from this index to the end of _ids are unused.
        /// </summary>
        private int _size;
        #endregion //fields

        #region ctor
        public DataPropertyMetadata(int capacity)
        {
            _ids = new int[capacity];
        }
        #endregion //ctor

        #region properties
        public int[] MemberIds
        {
            get
            {
                return _ids;
            }
        }
        #endregion //properties

        #region methods
        /// <summary>
        /// Binary search over the live slots only gives correct answers if the ids were added in
        /// ascending order, because AddMemberId appends without sorting.
        /// </summary>
        public bool ContainsMemberId(int id)
        {
            return Array.BinarySearch(_ids, 0, _size, id) >= 0;
        }

        internal void AddMemberId(int id)
        {
            // Grows to exactly one more slot, so every append beyond the initial capacity copies
            // the whole array.
            if (_ids.Length == _size)
                EnsureCapacity(_size + 1);

            _ids[_size++] = id;
        }
        internal void RemoveMember(int id)
        {
            // Shifts the later ids left over the removed slot and zeroes the freed slot; e.g. ids
            // [3,5,8], removing 5 finds index 1, size becomes 2, [8] moves to index 1, giving
            // [3,8,0].
            int idIndex = Array.IndexOf(_ids, id, 0, _size);
            _size--;
            Array.Copy(_ids, idIndex + 1, _ids, idIndex, _size - idIndex);
            _ids[_size] = 0;
        }

        private void EnsureCapacity(int capacity)
        {
            int[] newArray = new int[capacity];
            Array.Copy(_ids, 0, newArray, 0, _size);
            _ids = newArray;
        }
        #endregion //methods
    }
}
