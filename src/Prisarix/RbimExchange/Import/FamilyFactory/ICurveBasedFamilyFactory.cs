/*
 * Declares building a Revit family in a given document from a list of profiles, a connector, a
 * name and a family path.
 */
using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RbimExchange.Import.FamilyFactory
{
    public interface ICurveBasedFamilyFactory
    {
        IRevitFamily CreateFamily(IRevitDocument document, IReadOnlyList<IEBimProfile> profiles,
            Connector connector, string name, string familyPath);
    }
}
