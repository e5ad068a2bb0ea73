/*
 * Reports Visible as true only while the wrapped panel's installation type is Stand, and re-reads
 * that type on every access, so later panel changes are reflected.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbPanel
{
    public class PropertyVisible
    {
        public sealed class DbPanelSizeVisible : IFilterPropertyProvider
        {
            public bool Visible => _panel.InstallationType == DeviceInstallationType.Stand;
            private readonly IDbScsPanel _panel;

            public DbPanelSizeVisible(IDbScsPanel panel)
            {
                // Rejecting a null panel here means Visible never has to handle a missing panel.
                Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
                _panel = panel;
            }
        }
    }
}
