/*
 * Declares an attempt to build a Revit family from a list of graphics and an element, where the
 * returned bool reports whether the out family was produced.
 */
using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RbimExchange.Import.FamilyFactory
{
    public interface IPointBasedFamilyFactory
    {
        bool TryCreateFamily(IRevitDocument document, IReadOnlyList<IEBimGraphic> graphics,
            Element element, string name, string familyPath, out IRevitFamily family);
    }
}
