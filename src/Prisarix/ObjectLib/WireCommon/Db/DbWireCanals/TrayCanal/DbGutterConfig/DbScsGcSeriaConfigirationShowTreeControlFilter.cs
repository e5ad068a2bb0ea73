/*
 * Registers, through the ShowControlFilter attribute, a tree control filter bound to
 * DbScsGcSeriaConfigiration, with all behavior coming from the ShowTreeControlFilter base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    [ShowControlFilter]
    public sealed class DbScsGcSeriaConfigirationShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbScsGcSeriaConfigirationShowTreeControlFilter() :
            base(typeof (DbScsGcSeriaConfigiration)) 
        { }
    }
}
