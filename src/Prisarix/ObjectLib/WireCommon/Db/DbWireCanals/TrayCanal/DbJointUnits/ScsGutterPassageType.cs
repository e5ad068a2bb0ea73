/*
 * Defines the three gutter passage positions, MIDDLE, RIGHT and LEFT (0 to 2), and pairs each with
 * a localization dictionary entry.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits
{
   [Enum(new object[]{ScsGutterPassageType.MIDDLE, WireCommonLocalizationDictionary.Middle, ScsGutterPassageType.RIGHT, PlatformLocalizationDictionary.Right, ScsGutterPassageType.LEFT, PlatformLocalizationDictionary.Left})]
   public enum ScsGutterPassageType { MIDDLE, RIGHT, LEFT };
}
