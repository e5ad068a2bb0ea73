/*
 * Declares short-name members for fider gadgets, plus a separate contract holding a settable
 * IDbObject reference.
 */
using Prisarix.Data;

namespace Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets
{
    public interface IDbFiderGadget
    {
        string GetShortName();

        string GetDefaultShortName();

        string FiderGadgetName { get; }
    }

    public interface IDbObjectProvider
    {
        IDbObject DbObject { get; set; }
    }
}
