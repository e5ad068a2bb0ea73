// Stand-in for Xbim, written from the callers: a transaction that undoes its changes unless committed.
using System;
using System.Collections.Generic;
using Xbim.Common;

namespace Xbim.Ifc
{
    internal sealed class XbimTransaction : ITransaction
    {
        private readonly IfcStore _store;
        private readonly List<Action> _undo = new List<Action>();
        private bool _finished;

        public XbimTransaction(IfcStore store, string name)
        {
            _store = store;
            Name = name;
        }

        public string Name { get; }

        internal void Log(Action undo) => _undo.Add(undo);

        public void Commit()
        {
            if (_finished)
                throw new InvalidOperationException($"Transaction '{Name}' is already closed.");
            _finished = true;
            _store.Close(this, _undo);
        }

        /// <summary>
        /// Without Commit, undoes every change in reverse order.
        /// </summary>
        public void Dispose()
        {
            if (_finished)
                return;
            _finished = true;
            _store.Close(this, null);
            for (var i = _undo.Count - 1; i >= 0; i--)
                _undo[i]();
            _undo.Clear();
        }
    }
}
