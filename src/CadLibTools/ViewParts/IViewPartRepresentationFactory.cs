using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;

namespace CadLibTools.ViewParts;

/// <summary>
/// Turns one kind of view part into CAD library views, keeping the views it made for parts that
/// are equal.
/// </summary>
internal interface IViewPartRepresentationFactory
{
    /// <summary>
    /// Builds the views of the view part in the database.
    /// </summary>
    ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart, ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor);

    /// <summary>
    /// Gets the views made before for an equal view part.
    /// </summary>
    /// <returns>false when none were made, or the factory keeps none.</returns>
    bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<ICwCadLibView>? bodies);

    /// <summary>
    /// Keeps the views made for the view part.
    /// </summary>
    void AddToCache(IViewPart viewPart, ReadOnlyCollection<ICwCadLibView> bodies);
}
