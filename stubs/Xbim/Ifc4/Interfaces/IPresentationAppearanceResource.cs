// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 PresentationAppearanceResource that the parts read and set.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcStyledItem : IIfcRepresentationItem
    {
        IIfcRepresentationItem Item { get; set; }
        IItemSet<IIfcStyleAssignmentSelect> Styles { get; }
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcPresentationStyleAssignment : IPersistEntity, IIfcStyleAssignmentSelect
    {
        IItemSet<IIfcPresentationStyleSelect> Styles { get; }
    }

    public partial interface IIfcPresentationStyle : IPersistEntity, IIfcStyleAssignmentSelect
    {
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcSurfaceStyle : IIfcPresentationStyle, IIfcPresentationStyleSelect
    {
        IfcSurfaceSide Side { get; set; }
        IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; }
    }

    public partial interface IIfcPresentationItem : IPersistEntity
    {
    }

    public partial interface IIfcSurfaceStyleShading : IIfcPresentationItem, IIfcSurfaceStyleElementSelect
    {
        IIfcColourRgb SurfaceColour { get; set; }
        IfcNormalisedRatioMeasure? Transparency { get; set; }
    }

    public partial interface IIfcSurfaceStyleRendering : IIfcSurfaceStyleShading
    {
        IIfcColourOrFactor DiffuseColour { get; set; }
        IIfcColourOrFactor SpecularColour { get; set; }
        /// <summary>
        /// This stub declares only DiffuseColour, SpecularColour and ReflectanceMethod, whereas the
        /// Xbim interface also has TransmissionColour, DiffuseTransmissionColour, ReflectionColour
        /// and SpecularHighlight.
        /// </summary>
        IfcReflectanceMethodEnum ReflectanceMethod { get; set; }
    }

    public partial interface IIfcColourSpecification : IIfcPresentationItem
    {
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcColourRgb : IIfcColourSpecification, IIfcColourOrFactor
    {
        IfcNormalisedRatioMeasure Red { get; set; }
        IfcNormalisedRatioMeasure Green { get; set; }
        IfcNormalisedRatioMeasure Blue { get; set; }
    }
}
