/*
 * Base for view part factories that caches the views made for each view part of type T. The cache
 * is a list searched linearly by Equals on the view part, so equal parts on different objects
 * reuse the same views.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;

namespace CadLibTools.ViewParts;

internal abstract class BaseViewPartRepresentationFactory<T> : IViewPartRepresentationFactory where T: IViewPart
{
    protected BaseViewPartRepresentationFactory()
    {
    }

    public abstract ReadOnlyCollection<ICwCadLibView> Generate(IBuildingModelObject modelObject, IViewPart viewPart, ICwCadLibObject cadLibObject, ICwCadLibDatabase database, EntityColor objectColor);
    
    private readonly List<KeyValuePair<T, ReadOnlyCollection<ICwCadLibView>>> _cache = new();

    /// <summary>
    /// Derived factories can return false to turn caching off for given parts; TryGetCached then
    /// always reports a miss.
    /// </summary>
    protected virtual bool HasCache(T viewPart) => true;

    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<ICwCadLibView>? result)
    {
        // A view part that is not a T throws on this cast.
        var typedViewPart = (T)viewPart;
        result = null;
        if (!HasCache(typedViewPart))
            return false;
        // With no match FirstOrDefault gives a default pair whose Value is null, which counts as a
        // miss.
        var value = _cache.FirstOrDefault(kv => kv.Key.Equals(typedViewPart));
        if (value.Value != null)
        {
            result = value.Value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Entries are appended without checking for a key already present; on lookup the first equal
    /// entry wins.
    /// </summary>
    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<ICwCadLibView> result)
    {
        _cache.Add(new KeyValuePair<T, ReadOnlyCollection<ICwCadLibView>>((T)viewPart, result));
    }
}
