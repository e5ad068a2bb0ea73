/*
 * An Acad object that also exposes two read-only lists: its fiders and its fider objects.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;
using ObjectLib.WireCommon.CaeFider.Model;

public interface ICaeSubFiderObjects : IAcadObject
{
    List<ICaeFider> Fiders
    {
        get;
    }

    List<IFiderObject> FiderObjects
    {
        get;
    }
}
