using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Kit.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Объект вертикального трубопровода
    /// </summary>
    public interface ITbVerticalPipeObject : INetObject, IExtensionableObject
    {
        /// <summary>
        /// Выполняет расчет смещения точки врезки в вертикальный трубопровод для заданного
        /// соединения (фитинга)
        /// </summary>
        /// <param name="joint"></param>
        Point3d GetThreadedPosition(IDataJoint joint); 
    }
}
