/*
 * Declares turning one profile into ContourData, working against a family document that the caller
 * supplies.
 */
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    public interface IContourFactory
    {
        ContourData CreateContour(IEBimProfile profile, IRevitDocument familyDocument);
    }
}
