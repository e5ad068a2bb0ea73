/*
 * Attaches surface colors to IFC representation items. The color provider supplies the color for
 * an object and its view part. Each distinct color gets one IfcSurfaceStyle, built on first use
 * and cached. Every styled item still gets its own presentation style assignment and styled item,
 * both pointing at that shared style. A set of items already handled keeps any item from being
 * styled twice.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Utils;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Prisarix.IfcTools.Graphics;

internal sealed class RenderingStyleGenerator {
    private readonly IModelObjectColorProvider _colorProvider;
    /// <summary>
    /// Items that already have a style; whichever color is assigned to an item first is the one it
    /// keeps.
    /// </summary>
    private readonly HashSet<IIfcRepresentationItem> _processed = new();
    private readonly Dictionary<CwColor, IIfcSurfaceStyle> _styles = new();


    public RenderingStyleGenerator(IModelObjectColorProvider colorProvider) {
        _colorProvider = colorProvider;
    }

    public void AssignStyleToItem(IIfcRepresentationItem item, IBuildingModelObject modelObject, IViewPart viewPart, IIfcModelDecorator model) {
        var color = _colorProvider.GetColor(modelObject, viewPart);
        AssignStyleToItem(item, color, model);
    }

    public void AssignStyleToItem(IIfcRepresentationItem item, CwColor colorRgb, IIfcModelDecorator model) {
        // HashSet.Add returns false for an item it already holds, so a repeat call for the same
        // item does nothing, even with a different color.
        if (!_processed.Add(item))
            return;

        if (!_styles.TryGetValue(colorRgb, out var style)) {
            // create a Definition of a surface style which defines the render properties
            var rendering = model.InstanceFactory.SurfaceStyleRendering(_ => { });
            rendering.SurfaceColour = model.InstanceFactory.ColourRgb(_ => { });
            // Channels 0–255 are scaled to IFC normalised ratios 0–1; for example, R = 128 gives
            // 128 / 255.0 ≈ 0.502.
            rendering.SurfaceColour.Red = (IfcNormalisedRatioMeasure)(colorRgb.R / 255.0);
            rendering.SurfaceColour.Green = (IfcNormalisedRatioMeasure)(colorRgb.G / 255.0);
            rendering.SurfaceColour.Blue = (IfcNormalisedRatioMeasure)(colorRgb.B / 255.0);
            // A transparency of 0 means fully opaque.
            rendering.Transparency = 0;
            // Diffuse and specular are given as factors rather than colours, so in IFC they scale
            // the surface colour to 85%.
            rendering.DiffuseColour = new IfcNormalisedRatioMeasure(0.85);
            rendering.SpecularColour = new IfcNormalisedRatioMeasure(0.85);
            rendering.ReflectanceMethod = IfcReflectanceMethodEnum.NOTDEFINED;
            style = model.InstanceFactory.SurfaceStyle(_ => { });
            style.Name = "Rendering style";
            style.Side = IfcSurfaceSide.BOTH;
            style.Styles.Add(rendering);
            _styles.Add(colorRgb, style);
        }

        // assign the style to the item
        var assignedStyles = model.InstanceFactory.PresentationStyleAssignment(_ => { });
        assignedStyles.Styles.Add(style);

        var styleItem = model.InstanceFactory.StyledItem(_ => { });
        styleItem.Item = item;
        styleItem.Styles.Add(assignedStyles);
    }
}
