using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс устройства, размещаемого в помещении и подключаемого к порту.
    /// </summary>
    public interface ICaeDevice : IRoomSlave, IPortSlave, IAreaObject
    {
        /// <summary>
        /// Поворот устройства.
        /// </summary>
        Point3d Rotation
        {
            // Rotation is a Point3d, so it holds one value per axis rather than a single angle.
            get;
        }
    }
}
