/*
 * Lets the database object browser show canal geometry info objects and gives each one a localized
 * caption based on its canal kind. It extends DefaultDbObjectOpener with priority 1 and accepts
 * any ScsCanalGeomInfo.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Evos.Ui;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.CanalObjects
{
    [Component]
    public class ScsCanalGeomInfoDbObjectOpener : DefaultDbObjectOpener
    {
        public ScsCanalGeomInfoDbObjectOpener(IDatabaseProxyComponent databaseProxyComponent) : base(databaseProxyComponent) { }

        public override int Priority { get; } = 1;

        public override bool CanShow(object o)
        {
            return o is ScsCanalGeomInfo;
        }

        public override string GetObjectText(object o)
        {
            // Objects of any other type get an empty caption instead of an exception.
            if (!(o is ScsCanalGeomInfo geomInfo))
            {
                return string.Empty;
            }

            // Cable, gutter and tube records each map to their own dictionary entry. Any other
            // canal record falls through to the fixed English text below.
            switch (geomInfo.DBCanal)
            {
                case DbScsCabelCanal:
                    return WireCommonLocalizationDictionary
                        .ScsCabelCanalGeomInfoDbObjectOpenerCanShow.GetLocalizedString();
                case DbScsGutterCanal:
                    return WireCommonLocalizationDictionary
                        .ScsGutterCanalGeomInfoDbObjectOpenerCanShow.GetLocalizedString();
                case DbScsTubeCanal:
                    return WireCommonLocalizationDictionary
                        .ScsTubeCanalGeomInfoDbObjectOpenerCanShow.GetLocalizedString();
            }

            return "Unknown ScsCanalGeomInfo";
        }
    }
}
