/*
 * Keeps a node's neighbour list symmetric: linking or unlinking a node here also edits that node's
 * own list, which this class reaches through its private _list. Duplicates are allowed, so adding
 * the same node twice creates two entries on each side.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    [Serializable]
    public sealed class NodeListWithOwner : IEnumerable<INode>
    {
        private readonly INode _owner;
        private readonly List<INode> _list = new List<INode>();

        public NodeListWithOwner(INode owner)
        {
            _owner = owner;
        }

        public INode this[int index] => _list[index];

        public int Count => _list.Count;

        public void Add(INode node)
        {
            node.Nodes._list.Add(_owner);
            _list.Add(node);
        }

        public void Remove(INode node)
        {
            node.Nodes._list.Remove(_owner);
            _list.Remove(node);
        }

        public void RemoveAll()
        {
            foreach (var node in _list)
            {
                // Removes the owner once for each neighbour entry, so duplicate links are fully
                // undone.
                node.Nodes._list.Remove(_owner);
            }

            _list.Clear();
        }

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator<INode> IEnumerable<INode>.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Returning the List struct enumerator lets foreach avoid an allocation.
        /// </summary>
        public List<INode>.Enumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
        #endregion
    }
}
