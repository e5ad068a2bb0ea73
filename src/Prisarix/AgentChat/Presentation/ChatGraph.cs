using System;
using System.Collections.Generic;
using System.Threading;
using Prisarix.Scaffolding;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    // Everything one running chat built, in build order, released together.
    internal sealed class ChatGraph : Disposable
    {
        private readonly CancellationTokenSource _shutdown = new();
        /// <summary>
        /// A stack, so disposal pops parts in the reverse of their build order.
        /// </summary>
        private readonly Stack<IDisposable> _parts = new();

        // Cancelled when the graph is disposed.
        public CancellationToken Shutdown => _shutdown.Token;

        public T Add<T>(T part) where T : IDisposable
        {
            ThrowIf.Argument.IsNull(part, nameof(part));

            _parts.Push(part);
            return part;
        }

        // Cancellation is requested first so that work still running stops,
        // then the parts are disposed, newest first.
        protected override void FreeManagedResources()
        {
            // Cancelling first lets work observing Shutdown stop before the parts it uses are
            // disposed.
            _shutdown.Cancel();
            while (_parts.TryPop(out var part))
            {
                part.Dispose();
            }
            // Disposed last, because parts may still hold the token while they are disposed
            // themselves.
            _shutdown.Dispose();
        }
    }
}
