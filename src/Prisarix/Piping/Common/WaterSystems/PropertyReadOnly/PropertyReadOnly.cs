/*
 * Supplies a read-only provider for water system settings that keeps the settings object it is
 * given and always returns false from ReadOnly.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Piping.Common.WaterSystems.PropertyReadOnly
{
    public class PropertyReadOnly
    {
        public sealed class SettingIsReadOnly : IReadOnlyPropertyProvider
        {
            private readonly IWaterSystemSettings _settings;
            public SettingIsReadOnly(IWaterSystemSettings settings)
            {
                _settings = settings;
            }

            public bool ReadOnly => false;
        }
	}
}
