/*
 * Lists far links and removes a link to an object; both members are marked obsolete.
 */
using System;
using System.Collections.Generic;
namespace Prisarix.Acad
{
    public interface IFarLinkObject
    {
        [Obsolete]
        List<AcadFarLink> getFarLinks();

        [Obsolete]
        void RemoveLinkToObject(IAcadObject refObj);
    }
}
