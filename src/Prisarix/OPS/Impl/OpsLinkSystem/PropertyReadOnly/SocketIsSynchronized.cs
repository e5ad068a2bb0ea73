using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.Impl.OpsLinkSystem.PropertyReadOnly;

/// <summary>
/// Метод, который используется для определения типа обработки для слотсокета 
/// </summary>
public partial class PropertyReadOnly
{
    /// <summary>
    /// Метод, для определения возможности редактирования свойства "По времени" (Признак синхронизации).
    /// Определяем можно ли редактировать для выхода признак синхронизации.
    /// </summary>
    public sealed class SocketIsSynchronized : IReadOnlyPropertyProvider
    {
        /// <summary>
        /// Слот-сокет
        /// </summary>
        private readonly IOpsSlotSocket _socket;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="socket">слот-сокет</param>
        public SocketIsSynchronized(IOpsSlotSocket socket)
        {
            // Kept as given; ReadOnly dereferences it on each access.
            _socket = socket;
        }

        /// <summary>
        /// Определяем можно ли редактировать для выхода признак синхронизации.
        /// </summary>
        public bool ReadOnly => _socket.IsSynchronized;
    }
}
