/*
 * A list of view types kept in an untyped ArrayList, with lookup of a view type by the type of
 * view it creates.
 */
using System;
using System.Collections;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Solution.Views
{
    internal sealed class ViewTypeList : IViewTypes, IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();

        public IViewType this[int index] => _list[index] as IViewType;

        public int Count => _list.Count;

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public bool Contains(IViewType viewType)
        {
            return _list.Contains(viewType);
        }

        public ViewType FindByType(Type type)
        {
            // Linear search: each entry is cast to ViewType, and the first whose Object equals the
            // given type is returned, or null if none does.
            foreach (ViewType viewType in this)
            {
                if (viewType.Object == type)
                {
                    return viewType;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index the item was stored at, which equals the count before the add.
        /// </summary>
        public int Add(IViewType item)
        {
            return _list.Add(item);
        }

        public void Remove(IViewType item)
        {
            _list.Remove(item);
        }

        public void Clear()
        {
            _list.Clear();
        }
    }
}
