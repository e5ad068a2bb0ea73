/*
 * Declares one call that turns a single profile into contour data, working against a supplied
 * family document.
 */
using Galmeria.EBimSerializer.Serialize.Profiles;
using Galmeria.RBim.RPlatform.General;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.RBim.RPlatform.General;

namespace Galmeria.RbimExchange.Import.GraphicFactory
{
	public interface IContourFactory
	{
		ContourData CreateContour(IEBimProfile profile, IRevitDocument familyDocument);
	}
}
