/*
 * Factory for AcadEntityViewPart that gives each such part an empty list of views and keeps no
 * cache, so these parts add no geometry to the CadLib object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;

namespace CadLibTools.ViewParts;

internal sealed class AcadEntityViewPartRepresentationFactory : IViewPartRepresentationFactory
{
    public ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart, ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor)
    {
        return new List<ICwCadLibView>().AsReadOnly();
    }

    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<ICwCadLibView>? bodies)
    {
        bodies = null;
        return false;
    }

    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<ICwCadLibView> bodies)
    {
    }
}
