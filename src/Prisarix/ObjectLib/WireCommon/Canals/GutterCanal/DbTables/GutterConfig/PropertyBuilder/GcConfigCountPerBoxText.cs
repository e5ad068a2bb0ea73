/*
 * Builds the localized caption for a gutter supplement's count-per-package property. It chooses
 * the unit by reusing the straight-segment visibility filter: a straight segment gets the metres
 * key, anything else the pieces key.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using static Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyBuilder
{
    public sealed class GcConfigCountPerBoxText : ITextPropertyBuilder
    {
        private readonly IDbScsGutterSupplement _supplement;

        public GcConfigCountPerBoxText(IDbScsGutterSupplement supplement)
        {
            Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));
            _supplement = supplement;
        }

        public string Text
        {
            get
            {
                // A new filter is created on every read of Text, so the caption follows the
                // supplement's current state.
                var propertyVisibleObjectCount = new IsDbScsGutterSupplementStrightSegment(_supplement);
                if (!propertyVisibleObjectCount.Visible)
                {
                    // Visible being false means the supplement is not a straight segment, so the
                    // Шт key is used.
                    return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт);
                }

                return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Кол_воВУпаковке_М);
            }
        }
    }
}
