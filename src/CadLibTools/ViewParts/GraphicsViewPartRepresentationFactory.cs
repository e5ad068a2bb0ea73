/*
 * Turns a graphics view part into a single view object holding every mesh of the part's graphics
 * entities, then rotates it by the part's angles about the origin, moves it to the part's center,
 * adds it to the database and returns it as a one-item list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ViewParts;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

internal sealed class GraphicsViewPartRepresentationFactory : BaseViewPartRepresentationFactory<GraphicsViewPart>
{
    public override ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart,
        ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor)
    {
        ReadOnlyCollection<ICwCadLibView> viewObjectGeometry(GraphicsViewPart graphicsViewPart)
        {
            var res = new List<ICwCadLibView>();
            var viewObject = database.CreateViewObject();
            res.Add(viewObject);
            // Every entity's mesh goes into the same view object; an empty entity list still
            // yields, adds and returns one view with no meshes.
            graphicsViewPart.GraphicsEntities.ForEach(s =>
            {
                // A by-layer entity color takes the object's color instead, and any other color is
                // kept.
                viewObject.addMesh(s.Mesh.Verticies, s.Mesh.Faces, s.Color.IsByLayer ? objectColor : s.Color);
            });
            var matrix = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            matrix *= Matrix3DFactory.CreateRotationMatrix(graphicsViewPart.AlphaRot,graphicsViewPart.BetaRot,
                graphicsViewPart.GammaRot);
            viewObject.transformBy(new Point3d(0, 0, 0),matrix.X, matrix.Y, matrix.Z);
            viewObject.transformBy(graphicsViewPart.Center, Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            database.AddViewObject(viewObject);
            return res.AsReadOnly();
        }
        
        var graphicsViewPart = (GraphicsViewPart) viewPart;
        
        return viewObjectGeometry(graphicsViewPart);
    }
}
