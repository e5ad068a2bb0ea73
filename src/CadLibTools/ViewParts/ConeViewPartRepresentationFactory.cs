/*
 * Builds one cone view for a cone view part: the cone is created about the origin, turned by the
 * part's three angles, moved to the part's center, then added to the database and returned as a
 * one-item list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

internal class ConeViewPartRepresentationFactory:BaseViewPartRepresentationFactory<ConeViewPart>
{
    public override ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart,
        ICwCadLibObject cadLibObject, ICwCadLibDatabase database,EntityColor objectColor)
    {
        var cone = (ConeViewPart) viewPart;
        var coneView = database.CreateViewObject();
        // The base sits half the height below the origin, so the rotation that follows turns the
        // cone about a point on its axis rather than about its base.
        coneView.buildCone(new Point3d(0, 0, (-cone.Height / 2)),
            cone.Radius1, cone.Radius2, cone.Height,
            objectColor);
        var matrix = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
        matrix *= Matrix3DFactory.CreateRotationMatrix(cone.AlphaRot,cone.BetaRot,cone.GammaRot);
        coneView.transformBy(new Point3d(0,0,0), matrix.X, matrix.Y, matrix.Z);
        // Placement comes after the rotation so that Center itself is not rotated.
        coneView.transformBy(cone.Center,Point3d.AxeX, Point3d.AxeY,Point3d.AxeZ);
        database.AddViewObject(coneView);
        return new List<ICwCadLibView> {coneView}.AsReadOnly();
    }
}
