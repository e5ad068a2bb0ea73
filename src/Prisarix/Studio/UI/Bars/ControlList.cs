using System.Collections;
using System.Collections.Generic;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Core;

namespace Prisarix.Studio.UI.Bars
{
    internal class ControlList : IControls
    {
        #region IControls Members

        /// <summary>
        /// Returns the number of elements in the collection.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Returns the control by its index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The control.</returns>
        public ICommandControl this[int index]
        {
            get { return _list[index]; }
        }

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            // Controls are enumerated in list order, which follows Index only after Sort.
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Adds a control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Add(ICommandControl control)
        {
            _list.Add(control);
        }

        /// <summary>
        /// Deletes the control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Remove(ICommandControl control)
        {
            // Only the first occurrence is removed, and a control not in the list is ignored.
            _list.Remove(control);
        }

        /// <summary>
        /// Sorts all controls by index.
        /// </summary>
        public void Sort()
        {
            // List.Sort is not stable, so controls with equal indexes may change order.
            _list.Sort(
                (c1, c2) =>
                c1.Index < c2.Index ? -1 : c1.Index > c2.Index ? 1 : 0
                );
        }

        #endregion

        /// <summary>
        /// List.
        /// </summary>
        private readonly List<ICommandControl> _list = [];
    }
}
