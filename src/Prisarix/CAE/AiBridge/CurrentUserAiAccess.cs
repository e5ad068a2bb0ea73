/*
 * Exposes the current user's access rights by handing reads, saves and change notices to a single
 * file store opened on the product's access file.
 */
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Keeps the access rights in the product's access file through an <see cref="AiAccessFileStore"/>.
    /// </summary>
    [Component]
    public sealed class CurrentUserAiAccess : IAiAccessStore
    {
        private readonly AiAccessFileStore _store;

        public CurrentUserAiAccess(IBridgeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // The store is created once for each instance, so Current, Changed and Save all work
            // on the same file.
            _store = new AiAccessFileStore(product.Product.AccessFile());
        }

        public AiAccess Current => _store.Current;

        /// <summary>
        /// Subscriptions are passed straight to the store, so a handler is removed only by passing
        /// the same delegate that was added.
        /// </summary>
        public event EventHandler Changed
        {
            add => _store.Changed += value;
            remove => _store.Changed -= value;
        }

        public void Save(AiAccess access)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));

            _store.Save(access);
        }
    }
}
