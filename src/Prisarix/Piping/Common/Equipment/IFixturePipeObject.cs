using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Equipment
{
    /// <summary>
    /// Арматура в линии трубопровода
    /// </summary>
    public interface IFixturePipeObject : INetObject, IRefToDb, IExtensionableObject
    {
        /// <summary>
        /// Данные арматуры
        /// </summary>
        DbFixture Db { get; }
    }
}
