/*
 * Describes a changer for one object type: IsSuitable tests an object, and Change acts on it.
 */
namespace Prisarix.Electrica;

using System;
using Prisarix.Acad;
using ObjectLib.WireCommon.CaeFider.Model;

public interface IBusChanger
{
    Type DbObjectType
    {
        get;
    }

    bool IsSuitable(object dbObject);

    void Change(object dbObject);
}
