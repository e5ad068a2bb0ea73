/*
 * Visibility provider for the front top choke. Visible reads the record's IsFirstTopChoke on every
 * access, so the row follows the flag. The record is checked for null at construction.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class HtRadiatorRecordIsFirstTopChoke : IFilterPropertyProvider
    {
        private readonly IHtRadiatorRecord _record;

        public HtRadiatorRecordIsFirstTopChoke(IHtRadiatorRecord record)
        {
            Guard.ThrowIf.Argument.IsNull(record, nameof(record));
            _record = record;
        }

        #region IFilterPropertyProvider members

        public bool Visible
        {
            get
            {
                return _record.IsFirstTopChoke;
            }
        }

        #endregion
    }
}
