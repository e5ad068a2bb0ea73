using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.Impl.OpsLinkSystem.PropertyReadOnly;

/// <summary>
/// Метод, который используется для определения типа адреса для слотсокета 
/// </summary>
public partial class PropertyReadOnly
{
    /// <summary>
    /// Метод, для определения возможности редактирования свойства "Тип адреса".
    /// Определяем можно ли редактировать свойство типа адреса для  выхода
    /// </summary>
    public sealed class SocketIsAddressTypeReadOnly : IReadOnlyPropertyProvider
    {
        /// <summary>
        /// Слот-сокет
        /// </summary>
        private readonly IOpsSlotSocket _socket;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="socket">слот-сокет</param>
        public SocketIsAddressTypeReadOnly(IOpsSlotSocket socket)
        {
            // The socket is kept as given; ReadOnly reads it on every access, so a null socket
            // fails there, not here.
            _socket = socket;
        }

        /// <summary>
        /// Определяем можно ли редактировать свойство типа адреса для выхода.
        /// </summary>
        public bool ReadOnly => _socket.AddressTypeReadOnly;
    }
}
