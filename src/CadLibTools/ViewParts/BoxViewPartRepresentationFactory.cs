/*
 * Creates one box view for a BoxViewPart and adds it to the database; the result is cached by the
 * base class.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

internal class BoxViewPartRepresentationFactory : BaseViewPartRepresentationFactory<BoxViewPart>
{
    public override ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart, ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor)
    {
        var typedViewPart = (BoxViewPart)viewPart;
        var view = database.CreateViewObject();
        // The box is built at the origin, rotated there, then moved to its own center. Placement into
        // the model happens later through SetViewToObject.
        view.buildBox(new Point3d(0, 0, 0), typedViewPart.X, typedViewPart.Y, typedViewPart.Z, objectColor);
        // The rotation starts from the world axes and is multiplied by the part's three rotation
        // angles; its resulting axes become the box's orientation around the part center.
        var rot = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
        rot *= Matrix3DFactory.CreateRotationMatrix(typedViewPart.AlphaRot, typedViewPart.BetaRot, typedViewPart.GammaRot);
        view.transformBy(typedViewPart.Center, rot.X, rot.Y, rot.Z);

        // The view has to be added to the database before the caller attaches it to the object
        // with SetViewToObject.
        database.AddViewObject(view);

        return new List<ICwCadLibView> {view}.AsReadOnly();
    }
}
