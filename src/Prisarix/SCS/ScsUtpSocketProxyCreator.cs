/*
 * Chooses the specification proxy type from the UTP socket type in the socket's database object.
 * Every proxy wraps the same socket.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    internal sealed class ScsUtpSocketProxyCreator
    {
        internal static ScsUtpSocketSpecProxy Create([NotNull] ScsUtpSocket socket)
        {
            Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

            // When Db is null, the switch value is null, which reaches the default case and gives
            // an accessory proxy.
            switch (socket.Db?.UtpSocketType)
            {
                case ScsUtpSocketTypeEnum.Module:
                    return new ScsUtpSocketModuleSpecProxy(socket);
                case ScsUtpSocketTypeEnum.Preassembled:
                    return new ScsUtpSocketPreassembledSpecProxy(socket);
                default:
                    return new ScsUtpSocketAccessorySpecProxy(socket);
            }
        }
    }
}
