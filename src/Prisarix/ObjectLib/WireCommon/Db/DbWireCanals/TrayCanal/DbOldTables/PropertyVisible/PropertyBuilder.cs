/*
 * Supplies the caption for a supplement's count-per-box field, choosing the Кол_воВУпаковке_М text
 * when IsDbScsGutterSupplementStrightSegment reports Visible for the supplement, and the
 * Кол_воВУпаковке_Шт text otherwise.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible {
    public class PropertyBuilder {
        public sealed class CountPerBoxText :ITextPropertyBuilder {
           private readonly IDbScsGutterSupplement _supplement;
           public CountPerBoxText(IDbScsGutterSupplement supplement) => _supplement = supplement;
            public string Text {
                get {
                    // A new check is built on every read, so the caption follows the supplement's
                    // state at the moment it is shown.
                    PropertyVisible.IsDbScsGutterSupplementStrightSegment v = new PropertyVisible.IsDbScsGutterSupplementStrightSegment(_supplement);
                    return v.Visible
                        ? WireCommonLocalizationDictionary.Кол_воВУпаковке_М.GetLocalizedString()
                        : WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт.GetLocalizedString();
                }
            }
        }
    }
}
