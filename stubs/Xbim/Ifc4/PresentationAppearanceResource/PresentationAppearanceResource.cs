// Stand-in for Xbim, written from the callers: the IFC4 PresentationAppearanceResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    public partial class IfcStyledItem : Xbim.Ifc4.GeometryResource.IfcRepresentationItem, IIfcStyledItem
    {
        public IIfcRepresentationItem Item { get => GetAttr<IIfcRepresentationItem>(nameof(Item)); set => SetAttr(nameof(Item), value); }
        public IItemSet<IIfcStyleAssignmentSelect> Styles => GetList<IIfcStyleAssignmentSelect>(nameof(Styles));
        public IfcLabel? Name { get => GetAttr<IfcLabel?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
    }

    public partial class IfcPresentationStyleAssignment : PersistEntity, IIfcPresentationStyleAssignment
    {
        public IItemSet<IIfcPresentationStyleSelect> Styles => GetList<IIfcPresentationStyleSelect>(nameof(Styles));
    }

    public abstract partial class IfcPresentationStyle : PersistEntity, IIfcPresentationStyle
    {
        public IfcLabel? Name { get => GetAttr<IfcLabel?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
    }

    public partial class IfcSurfaceStyle : Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationStyle, IIfcSurfaceStyle
    {
        public IfcSurfaceSide Side { get => GetAttr<IfcSurfaceSide>(nameof(Side)); set => SetAttr(nameof(Side), value); }
        public IItemSet<IIfcSurfaceStyleElementSelect> Styles => GetList<IIfcSurfaceStyleElementSelect>(nameof(Styles));
    }

    public abstract partial class IfcPresentationItem : PersistEntity, IIfcPresentationItem
    {
    }

    public partial class IfcSurfaceStyleShading : Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationItem, IIfcSurfaceStyleShading
    {
        public IIfcColourRgb SurfaceColour { get => GetAttr<IIfcColourRgb>(nameof(SurfaceColour)); set => SetAttr(nameof(SurfaceColour), value); }
        public IfcNormalisedRatioMeasure? Transparency { get => GetAttr<IfcNormalisedRatioMeasure?>(nameof(Transparency)); set => SetAttr(nameof(Transparency), value); }
    }

    public partial class IfcSurfaceStyleRendering : Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleShading, IIfcSurfaceStyleRendering
    {
        /// <summary>
        /// This stub keeps only these three of the rendering's own attributes, while Xbim's
        /// IfcSurfaceStyleRendering also has TransmissionColour, DiffuseTransmissionColour,
        /// ReflectionColour and SpecularHighlight.
        /// </summary>
        public IIfcColourOrFactor DiffuseColour { get => GetAttr<IIfcColourOrFactor>(nameof(DiffuseColour)); set => SetAttr(nameof(DiffuseColour), value); }
        public IIfcColourOrFactor SpecularColour { get => GetAttr<IIfcColourOrFactor>(nameof(SpecularColour)); set => SetAttr(nameof(SpecularColour), value); }
        public IfcReflectanceMethodEnum ReflectanceMethod { get => GetAttr<IfcReflectanceMethodEnum>(nameof(ReflectanceMethod)); set => SetAttr(nameof(ReflectanceMethod), value); }
    }

    public abstract partial class IfcColourSpecification : Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationItem, IIfcColourSpecification
    {
        public IfcLabel? Name { get => GetAttr<IfcLabel?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
    }

    public partial class IfcColourRgb : Xbim.Ifc4.PresentationAppearanceResource.IfcColourSpecification, IIfcColourRgb
    {
        public IfcNormalisedRatioMeasure Red { get => GetAttr<IfcNormalisedRatioMeasure>(nameof(Red)); set => SetAttr(nameof(Red), value); }
        public IfcNormalisedRatioMeasure Green { get => GetAttr<IfcNormalisedRatioMeasure>(nameof(Green)); set => SetAttr(nameof(Green), value); }
        public IfcNormalisedRatioMeasure Blue { get => GetAttr<IfcNormalisedRatioMeasure>(nameof(Blue)); set => SetAttr(nameof(Blue), value); }
    }
}
