/*
 * Binds a tree show-control filter to the ScsWorkPlaceDbKit type through the base constructor.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

[ShowControlFilter]
public sealed class ScsWorkPlaceDbKitShowTreeControlFilter : ShowTreeControlFilter
{
    public ScsWorkPlaceDbKitShowTreeControlFilter() : base(typeof(ScsWorkPlaceDbKit)) { }
}
