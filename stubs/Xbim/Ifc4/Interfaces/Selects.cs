// Stand-in for Xbim, written from the callers: the select types, each an interface its members implement.
using Xbim.Common;

namespace Xbim.Ifc4.Interfaces
{
    /// <summary>A value of a property: a measure or a simple value such as a label.</summary>
    public interface IIfcValue : IExpressValueType
    {
    }

    /// <summary>A colour or a factor of the surface colour.</summary>
    public interface IIfcColourOrFactor
    {
    }

    /// <summary>An object or a property definition.</summary>
    public interface IIfcDefinitionSelect : IPersistEntity
    {
    }

    /// <summary>A property set definition that a relation can attach to objects.</summary>
    public interface IIfcPropertySetDefinitionSelect : IPersistEntity
    {
    }

    /// <summary>A unit of a unit assignment.</summary>
    public interface IIfcUnit : IPersistEntity
    {
    }

    /// <summary>A 2D or 3D axis placement.</summary>
    public interface IIfcAxis2Placement : IPersistEntity
    {
    }

    /// <summary>A member of a geometric set: a point or a curve.</summary>
    public interface IIfcGeometricSetSelect : IPersistEntity
    {
    }

    /// <summary>A style assigned to a styled item.</summary>
    public interface IIfcStyleAssignmentSelect : IPersistEntity
    {
    }

    /// <summary>A presentation style of a style assignment.</summary>
    public interface IIfcPresentationStyleSelect : IPersistEntity
    {
    }

    /// <summary>An element of a surface style, such as its shading or rendering.</summary>
    public interface IIfcSurfaceStyleElementSelect : IPersistEntity
    {
    }
}

namespace Xbim.Ifc4.PresentationOrganizationResource
{
    /// <summary>
    /// What a presentation layer holds: a representation or a representation item.
    /// </summary>
    public interface IfcLayeredItem : IPersistEntity
    {
    }
}
