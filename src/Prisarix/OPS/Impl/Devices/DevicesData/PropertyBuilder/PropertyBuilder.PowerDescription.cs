/*
 * Supplies the description text for a power property. It fills the localized PowerRange format
 * with the notifier record's MinPower and Power, both written in invariant culture so the numbers
 * look the same in every locale.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Extensions;

namespace Prisarix.OPS.Impl.Devices.DevicesData.PropertyBuilder;

public class PropertyBuilder
{
    public sealed class PowerDescription : IDescriptionPropertyBuilder
    {
        private readonly IOpsNotifierDbProvider _notifier;

        public PowerDescription(IOpsNotifierDbProvider notifier)
        {
            _notifier = notifier;
        }

        public string Description
        {
            get
            {
                return string.Format(
                    ObjectLibOpsLocalizationDictionary.PowerRange.GetLocalizedString(),
                    _notifier.Db.MinPower.ToInvariantString(),
                    _notifier.Db.Power.ToInvariantString());
            }
        }
    }
}
