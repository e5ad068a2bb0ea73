/*
 * Builds a two-point polyline view for a line view part, transforming the points themselves before
 * the view is created rather than transforming the view afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

internal sealed class LineViewPartRepresentationFactory:BaseViewPartRepresentationFactory<LineViewPart>
{
    public override ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject,
        IViewPart viewPart,
        ICwCadLibObject cadLibObject, ICwCadLibDatabase database,
        EntityColor objectColor)
    {
        var l1 = (LineViewPart)viewPart;

        var rotateMatrix = Matrix3DFactory.CreateRotationMatrix(l1.AlphaRot,l1.BetaRot, l1.GammaRot);

        var points = new List<Point3d>
        {
            l1.Point1,
            l1.Point2
        };

        // Each point is rotated first and then shifted by Center; for example, a point rotated to
        // (0,1,0) with Center (5,5,0) ends at (5,6,0).
        points = points.Select(p => rotateMatrix * p + l1.Center).ToList();

        var view = database.CreateViewObject();
        view.buildPolyline(points.ToArray(), objectColor);
        database.AddViewObject(view);
        return new List<ICwCadLibView> {view}.AsReadOnly();
    }
}
