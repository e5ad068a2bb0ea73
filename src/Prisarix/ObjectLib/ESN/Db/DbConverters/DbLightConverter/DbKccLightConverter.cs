/*
 * Links each lighting row to a light-distribution curve table row, using the curve file name
 * stored in an old column. An existing DbLtKiTable whose curve has the same short file name is
 * reused through the parent field. Otherwise the curve is loaded from ILtKccService, stored as a
 * new DbLtKiTable row and assigned to the light's KiTable. The old column is dropped after each
 * field's pass.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbLightConverter
{
    public static class DbKccLightConverter
    {
        /// <summary>
        /// Blank or null names leave the row unchanged, and so does a name for which the service
        /// finds no curve.
        /// </summary>
        private static void Convert(IDataObject ltDo, string oldValue, IDataSource source, IDataFieldParent parentField)
        {
            DbElLighting ltObj = ((IItemObject)ltDo).Object as DbElLighting;

            if (string.IsNullOrWhiteSpace(oldValue))
                return;

            IDataTypedSource ltTable = source.DataTypedSources[typeof(DbLtKiTable)];
            IDataObject c = GetCurveFromTable(oldValue, ltTable);
            if (c != null)
            {
                // An existing table row is linked through parentField rather than through
                // ltObj.KiTable, and the light itself is not saved on this path.
                parentField.SetParentData(ltDo, c);
                return;
            }
            LtLightCurve curve = CwPlatform.ResolveNotNull<ILtKccService>().GetCurveByFileName(oldValue);
            if (curve != null)
            {
                IDataObject dataObject = ltTable.AddNewDataObject();
                DbLtKiTable kiTable = ((IItemObject)dataObject).Object as DbLtKiTable;
                kiTable.SetCurve(curve);
                kiTable.DbName = curve.CurveName;
                // Standard curves are filed under a localised standard category, and all others
                // under the light's manufacturer.
                kiTable.Category = curve.IsStandart
                    ? Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.Стандартные)
                    : ltObj.Manufacturer;
                kiTable.CurveType = curve.IsStandart
                    ? KiCurveType.Standart
                    : KiCurveType.NonStandart;
                ((IItemObject)dataObject).SaveObject(kiTable);
                ltObj.KiTable = kiTable;
                ((IItemObject)ltDo).SaveObject(ltObj);
            }
        }

        /// <summary>
        /// A linear scan comparing KccShortFileName with exact, case-sensitive string equality.
        /// Rows not holding a DbLtKiTable are skipped, and null means no match.
        /// </summary>
        private static IDataObject GetCurveFromTable(string oldValue, IDataTypedSource table)
        {
            foreach (IDataObject ltKiTableDataObj in table.DataObjects)
            {
                if (!(((IItemObject)ltKiTableDataObj).Object is DbLtKiTable lt))
                    continue;

                if (lt.Curve.KccShortFileName == oldValue)
                    return ltKiTableDataObj;
            }

            return null;
        }

        public static void Convert(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
        {
            progressState.ProgressHeaderText = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.КонвертированиеБД_КСС);
            IDataTypedSource ltTable = dataSource.DataTypedSources[typeof(DbElLighting)];
            var explosionCount = converters.Sum(cnvr => ltTable.DataObjects.Count);
            var oneExplosionPercent = 100d / explosionCount;
            double currentPercent = 0;
            foreach (var cnvr in converters)
            {
                // The field key is cast to a parent-link field, which is used only when a matching
                // table row already exists.
                IDataFieldParent field = cnvr.Key as IDataFieldParent;
                foreach (IDataObject ltDo in ltTable.DataObjects)
                {
                    string oldValue = ltDo.GetSqlValue(cnvr.Value.OldName) as string;
                    Convert(ltDo, oldValue, dataSource, field);
                    // Unlike the breaker converters, progress advances for every row, including
                    // rows with no old value.
                    currentPercent += oneExplosionPercent;
                    progressState.ProgressValue = (int)currentPercent;
                }
                ltTable.RemoveSqlColumn(cnvr.Value.OldName);
            }
        }
    }
}
