using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.BoM;
using System.Collections.Generic;

namespace Prisarix.CAE.Report.TerritorySpecification
{
    /// <summary>
    /// Принадлежность объекта спецификации типам областей.
    /// </summary>
    public sealed class SpecificationAreaNode
    {
        /// <summary>
        /// Level of the hierarchy this node stands for; an Unattached node has no contour.
        /// </summary>
        public SpecificationAreaType SpecificationAreaType { get; init; }

        /// <summary>
        /// Контур области, соответствующий ноде.
        /// </summary>
        public IAreaContour? Contour { get; init; }

        /// <summary>
        /// Child nodes in hierarchy order: a territory or zone holds zones and buildings, and a
        /// building holds floors.
        /// </summary>
        public List<SpecificationAreaNode> ChildSpecificationNodes { get; } = [];

        /// <summary>
        /// Прямые объекты спецификации, принадлежащие данной ноде.
        /// </summary>
        public List<IDbSpecificationObject> AreaObjects { get; } = [];

    }
}
