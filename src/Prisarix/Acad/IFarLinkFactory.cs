/*
 * Creates a link object for a referenced id, and deletes such links.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IFarLinkFactory
{
    GlobalId createFarLink(GlobalId refObjId);
    ErrCode deleteFarLink(GlobalId farLink);
}
