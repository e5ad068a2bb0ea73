using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Relay
{
    /// <summary>
    /// The result of starting the relay. It holds a message for the user and, when the relay listens, the address it listens on.
    /// </summary>
    public abstract class HttpRelayStart
    {
        public abstract string Message { get; }

        /// <summary>
        /// Null unless a subclass reports an address.
        /// </summary>
        public virtual HttpRelayState? NewAddress => null;
    }
}
