/*
 * Registers a tree-control show filter bound to the DbSwitchPanelKit type.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

[ShowControlFilter]
public sealed class DbSwitchPanelKitShowTreeControlFilter : ShowTreeControlFilter
{
    public DbSwitchPanelKitShowTreeControlFilter() : base(typeof (DbSwitchPanelKit))
    {
    }
}
