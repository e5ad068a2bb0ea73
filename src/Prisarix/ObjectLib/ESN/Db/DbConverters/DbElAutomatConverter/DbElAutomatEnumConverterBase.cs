/*
 * Shared driver for converting an old enum column on breaker rows. For each old field it reads the
 * stored value of every DbElAutomat row, casts it to TEnum and passes it to the subclass's
 * Convert, then drops the old column within that field's update batch. Progress is spread over
 * rows times fields.
 */
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Studio.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter
{
    /// <summary>
    /// Базовый класс конветрера для автоматических выключателей с обычным перечислением
    /// </summary>
    /// <typeparam name="TEnum">Тип перечисления</typeparam>
    public abstract class DbElAutomatEnumConverterBase<TEnum>
    {
        /// <summary>
        /// Implemented once per enum; it receives only rows whose old value is not null.
        /// </summary>
        protected abstract void Convert(IDataObject automatDo, TEnum oldValue);

        public void Convert(IDataSource datasource, 
            Dictionary<IDataField, DataOldFieldNameAttributeBase> converters,
            IProgressState progressState)
        {
            progressState.ProgressHeaderText = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.КонвертированиеБД_Автомат);
            IDataTypedSource ltTable = datasource.DataTypedSources[typeof(DbElAutomat)];
            // Only rows with a non-null value advance the bar; with 2 fields and 50 rows, each
            // such row adds 1%.
            int explosionCount = converters.Sum((cnvr => ltTable.DataObjects.Count));
            double oneExplosionPercent = 100d / explosionCount;
            double currentPercent = 0;
            foreach (KeyValuePair<IDataField, DataOldFieldNameAttributeBase> cnvr in converters)
            {
                datasource.BeginUpdateTypedSources();
                foreach (IDataObject automatDo in ltTable.DataObjects)
                {
                    object oldVal = automatDo.GetSqlValue(cnvr.Value.OldName);
                    if (oldVal != null)
                    {
                        // The stored value must unbox to TEnum; otherwise the cast throws and the
                        // exception leaves this method.
                        TEnum oldValEnum = (TEnum) oldVal;
                        Convert(automatDo, oldValEnum);
                        currentPercent += oneExplosionPercent;
                        progressState.ProgressValue = (int) currentPercent;
                    }
                }
                ltTable.RemoveSqlColumn(cnvr.Value.OldName);
                datasource.EndUpdateTypedSources();
            }
        }
    }
}
