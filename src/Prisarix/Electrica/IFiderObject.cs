/*
 * An Acad object that returns its fider through GetFider.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;
using ObjectLib.WireCommon.CaeFider.Model;

public interface IFiderObject : IAcadObject
{
    ICaeFider GetFider();
}
