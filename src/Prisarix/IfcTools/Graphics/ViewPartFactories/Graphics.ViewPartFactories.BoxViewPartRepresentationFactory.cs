/*
 * Turns a box view part into an IFC extruded solid: a rectangle profile of X by Y is extruded
 * along the box's rotated Z axis for a depth of Z. The box's three rotation angles rotate the
 * world axes. The extrusion starts half the depth below the center, so the solid is centred on it.
 * A cache matches boxes by Equals, so equal boxes can share generated items when callers check
 * TryGetCached, call Generate on a miss and then call AddToCache.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class BoxViewPartRepresentationFactory : IViewPartRepresentationFactory {
    private readonly ExtrudedAreaSolidFactory _solidCreator = new();
    /// <summary>
    /// Lookups scan this list in order using Equals, so each lookup costs time in proportion to the
    /// number of cached boxes.
    /// </summary>
    private readonly List<KeyValuePair<BoxViewPart, ReadOnlyCollection<IIfcRepresentationItem>>> _cache = new();

    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem>? result) {
        // The cast throws InvalidCastException if the view part is not a BoxViewPart.
        var boxViewPart = (BoxViewPart) viewPart;
        // On a miss, FirstOrDefault returns a default pair whose Value is null, and the null check
        // below detects that.
        var kv = _cache.FirstOrDefault(kv => kv.Key.Equals(boxViewPart));
        if (kv.Value is not null) {
            result = kv.Value;
            return true;
        }

        result = null;
        return false;
    }

    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result) {
        _cache.Add(new KeyValuePair<BoxViewPart, ReadOnlyCollection<IIfcRepresentationItem>>((BoxViewPart) viewPart, result));
    }

    public ReadOnlyCollection<IIfcRepresentationItem> Generate(IViewPart viewPart, IIfcModelDecorator model) {
        var boxViewPart = (BoxViewPart) viewPart;

        var rectProfDef = model.InstanceFactory.RectangleProfileDef(_ => { });
        rectProfDef.ProfileType = IfcProfileTypeEnum.AREA;
        rectProfDef.XDim = boxViewPart.X;
        rectProfDef.YDim = boxViewPart.Y;

        // An IFC rectangle profile is centred on its position, so placing it at the 2D origin with
        // X reference (1, 0) centres it on the extrusion axis.
        var p3d = model.CreatePoint(0, 0);

        rectProfDef.Position = model.InstanceFactory.Axis2Placement2D(_ => { });
        rectProfDef.Position.Location = p3d;

        var mCs = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);

        var vpRot = Matrix3DFactory.CreateRotationMatrix(boxViewPart.AlphaRot, boxViewPart.BetaRot,
            boxViewPart.GammaRot);

        // Multiplying the world-axis frame by the rotation gives the box's rotated axes; mCs.Z and
        // mCs.X are passed to the solid factory together with the depth.
        mCs *= vpRot;

        rectProfDef.Position.RefDirection = model.CreateDirection(1.0, 0);

        // Start point is Center moved by −Z/2 along the rotated Z axis; for example, center (0, 0,
        // 10) with Z = 4 and unrotated axes gives (0, 0, 8), so a depth of 4 spans 8 to 12.
        return _solidCreator
            .CreateExtrudedSolid(rectProfDef, mCs.Z, boxViewPart.Z, mCs.X, model,
                boxViewPart.Center + mCs.Z * (-boxViewPart.Z / 2)).AsReadOnly();
    }
}
