/*
 * Converts an old integer rail-mount column into the flag property RailMountTypeFlagged on any
 * object type that has it. Each converter entry names the old column and, through its key's
 * DataType, which typed source to walk, so one call can cover several tables. Progress is spread
 * over the rows of all those tables.
 */
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElRailMountTypeConverter
{
    public static class DbElRailMountTypeConverter
    {
        public static void Convert(
            IDataSource dataSource,
            Dictionary<IDataField, DataOldFieldNameAttributeBase> converters,
            IProgressState progressState)
        {
            Guard.ThrowIf.Argument.IsNull(progressState, nameof(progressState));
            Guard.ThrowIf.Argument.IsNull(converters, nameof(converters));
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));

            progressState.ProgressHeaderText = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<Localization.ElsLocalizationDictionary>(Localization.ElsLocalizationDictionary.КонвертированиеБД_Автомат);
            // Rows are counted across every entry's table first; with 30 and 70 rows, each
            // converted row adds 1%.
            int explosionCount = 0;
            foreach (KeyValuePair<IDataField, DataOldFieldNameAttributeBase> cnvr in converters)
            {
                IDataTypedSource typedSource = dataSource.DataTypedSources[cnvr.Key.DataType];
                explosionCount += typedSource.DataObjects.Count;
            }

            double oneExplosionPercent = 100d / explosionCount;
            double currentPercent = 0;

            foreach (KeyValuePair<IDataField, DataOldFieldNameAttributeBase> cnvr in converters)
            {
                dataSource.BeginUpdateTypedSources();
                IDataTypedSource typedSource = dataSource.DataTypedSources[cnvr.Key.DataType];
                foreach (IDataObject ltDo in typedSource.DataObjects)
                {
                    object oldVal = ltDo.GetSqlValue(cnvr.Value.OldName);
                    if (oldVal != null)
                    {
                        // The old value must be a boxed int or the cast throws.
                        int oldValConv = (int) oldVal;
                        Convert(((IItemObject) ltDo).Object, oldValConv);
                        ((IItemObject)ltDo).SaveObject(((IItemObject)ltDo).Object);
                        
                        currentPercent += oneExplosionPercent;
                        progressState.ProgressValue = (int)currentPercent;
                    }
                }

                typedSource.RemoveSqlColumn(cnvr.Value.OldName);
                dataSource.EndUpdateTypedSources();
            }
        }

        /// <summary>
        /// Finds the property by name through reflection and does nothing if the type lacks it. The
        /// old number n becomes the single flag 2^(n-1): 1 gives 1, 2 gives 2 and 3 gives 4, while
        /// 0 gives 0.5, which truncates to 0.
        /// </summary>
        private static void Convert(object objectWithRails, int oldVal)
        {
            var railMountTypeFlaggedPropertyInfo = objectWithRails.GetType().GetProperty("RailMountTypeFlagged");
            if (railMountTypeFlaggedPropertyInfo != null)
            {
                var val = (ElsEnums.ElMountRailType)(int)(Math.Pow(2, oldVal - 1));
                railMountTypeFlaggedPropertyInfo.SetValue(objectWithRails, val);
            }
        }
    }
}
