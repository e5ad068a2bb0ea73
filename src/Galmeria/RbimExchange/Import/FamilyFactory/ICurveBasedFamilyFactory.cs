/*
 * Declares a contract for building a family in a given document from a read-only list of profiles,
 * a connector, a name and a family path, returning it directly.
 */
using System.Collections.Generic;
using Galmeria.EBimSerializer.Serialize;
using Galmeria.EBimSerializer.Serialize.Profiles;
using Galmeria.RBim.RPlatform.General;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.RBim.RPlatform.General;

namespace Galmeria.RbimExchange.Import.FamilyFactory
{
	public interface ICurveBasedFamilyFactory
	{
		IRevitFamily CreateFamily(IRevitDocument document, IReadOnlyList<IEBimProfile> profiles, Connector connector, string name, string familyPath);
	}
}
