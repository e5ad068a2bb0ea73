/*
 * Declares a try-style contract for building a family from read-only graphics and one element,
 * returning success as a bool and the family through an out parameter.
 */
using System.Collections.Generic;
using Galmeria.EBimSerializer.Serialize;
using Galmeria.EBimSerializer.Serialize.Shapes;
using Galmeria.RBim.RPlatform.General;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.RBim.RPlatform.General;

namespace Galmeria.RbimExchange.Import.FamilyFactory
{
	public interface IPointBasedFamilyFactory
	{
		bool TryCreateFamily(IRevitDocument document, IReadOnlyList<IEBimGraphic> graphics, Element element, string name, string familyPath, out IRevitFamily family);
	}
}
