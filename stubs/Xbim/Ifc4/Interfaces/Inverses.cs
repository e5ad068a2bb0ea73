// Stand-in for Xbim, written from the callers: members the interfaces carry besides the schema attributes.
using System.Collections.Generic;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcObjectDefinition
    {
        /// <summary>Aggregations in which this object is the whole.</summary>
        IEnumerable<IIfcRelAggregates> IsDecomposedBy { get; }

        /// <summary>Aggregations in which this object is a part.</summary>
        IEnumerable<IIfcRelAggregates> Decomposes { get; }
    }

    public partial interface IIfcObject
    {
        /// <summary>Relations that attach property sets to this object.</summary>
        IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy { get; }
    }

    public partial interface IIfcProject
    {
        /// <summary>Sites aggregated directly under the project.</summary>
        IEnumerable<IIfcSite> Sites { get; }
    }

    public partial interface IIfcCartesianPoint
    {
        /// <summary>First coordinate, or NaN when there is none.</summary>
        double X { get; }

        /// <summary>Second coordinate, or NaN when there is none.</summary>
        double Y { get; }

        /// <summary>Third coordinate; NaN for a 2D point.</summary>
        double Z { get; }
    }
}
