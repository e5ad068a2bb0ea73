/*
 * Visibility filter that shows a property only while the project settings select the Custom region
 * table. It reads RegionSpTable on every query, so switching the setting changes visibility at
 * once.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.Electrica.Calc.Enums;

namespace Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class RegionSpTableIsCustom : IFilterPropertyProvider
        {
            public RegionSpTableIsCustom([NotNull] ProjectSettingsMode settingsMode)
            {
                _settingsMode = settingsMode;
                Guard.ThrowIf.Argument.IsNull(settingsMode, nameof(settingsMode));
            }

            private readonly ProjectSettingsMode _settingsMode;

            /// <summary>
            /// P751 and P752 both hide the property; only Custom shows it.
            /// </summary>
            public bool Visible => _settingsMode.RegionSpTable == Sp75RegionTableEnum.Custom;
        }
    }
}
