/*
 * Visibility provider that shows a property only while the wrapped record's IsBypass is true. It
 * reads the flag on every access, so later changes to the record show through without a new
 * provider.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class HtDeviceRecordBaseIsBypass : IFilterPropertyProvider
    {
        private readonly IHtDeviceRecordBase _recordBase;

        public HtDeviceRecordBaseIsBypass(IHtDeviceRecordBase recordBase)
        {
            Guard.ThrowIf.Argument.IsNull(recordBase, nameof(recordBase));
            _recordBase = recordBase;
        }

        #region IFilterPropertyProvider members

        public bool Visible
        {
            get
            {
                return _recordBase.IsBypass;
            }
        }

        #endregion
    }
}
