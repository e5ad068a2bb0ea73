using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Представляет сервис-фабрику смарт обьектов вертикального стояка. Предназначен для
    /// плагинов и других способов расширения приложения.
    /// </summary>
    public interface ITbVerticalTraceStructService
    {
        /// <summary>
        /// Builds the smart objects of a vertical riser for one system at the joint position inside
        /// the container.
        /// </summary>
        List<IBuildingModelObject> GenerateStructureObjects(IAcadObject container, int systemId, Point3d jointPosition);
    }
}
