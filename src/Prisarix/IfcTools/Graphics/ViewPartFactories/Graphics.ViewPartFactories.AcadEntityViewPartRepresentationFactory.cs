/*
 * View part factory whose cache never holds anything and whose Generate returns a new empty
 * collection on each call. View parts it handles therefore add no representation items to the
 * model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class AcadEntityViewPartRepresentationFactory : IViewPartRepresentationFactory {
    /// <summary>
    /// Always reports a miss and leaves result null, so callers go on to Generate.
    /// </summary>
    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem>? result) {
        result = null;
        return false;
    }

    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result) { }

    public ReadOnlyCollection<IIfcRepresentationItem> Generate(IViewPart viewPart, IIfcModelDecorator model) {
        return new List<IIfcRepresentationItem>().AsReadOnly();
    }
}
