using System.Collections.ObjectModel;
using Prisarix.Acad;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    /// <summary>
    /// Makes the IFC representation items of one kind of view part. Identical view parts may share
    /// the items already created in the model through the factory's cache.
    /// </summary>
    internal interface IViewPartRepresentationFactory
    {
        /// <summary>
        /// Items made earlier for a view part equal to <paramref name="viewPart"/>; false when none.
        /// </summary>
        bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem>? result);

        /// <summary>
        /// Remembers the items made for <paramref name="viewPart"/>.
        /// </summary>
        void AddToCache(IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result);

        /// <summary>
        /// Creates the representation items of <paramref name="viewPart"/> in <paramref name="model"/>.
        /// </summary>
        ReadOnlyCollection<IIfcRepresentationItem> Generate(IViewPart viewPart, IIfcModelDecorator model);
    }
}
