/*
 * Creates a view object in the database for a SphereViewPart. It draws a sphere from the part's
 * center and radius in the object color, adds the object back to the database and returns it as a
 * one-element collection.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CadLibTools.ViewParts
{
    internal sealed class SphereViewPartRepresentationFactory : BaseViewPartRepresentationFactory<SphereViewPart>
    {
        public override ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart, ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor)
        {
            // The cast throws if another view part type is passed.
            var sphereViewPart = (SphereViewPart)viewPart;
            var viewObj = database.CreateViewObject();

            viewObj.buildSphere(sphereViewPart.Center, sphereViewPart.Radius, objectColor);
            database.AddViewObject(viewObj);

            return new List<ICwCadLibView> { viewObj }.AsReadOnly();
        }
    }
}
