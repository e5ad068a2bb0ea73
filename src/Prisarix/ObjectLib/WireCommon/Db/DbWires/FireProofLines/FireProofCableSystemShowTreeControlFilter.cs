/*
 * Marked as a show-control filter, it ties the base tree filter to the FireProofCableSystem type.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;

[ShowControlFilter]
public sealed class FireProofCableSystemShowTreeControlFilter : ShowTreeControlFilter
{
    public FireProofCableSystemShowTreeControlFilter() : base( typeof( FireProofCableSystem ) )
    {
    }
}
