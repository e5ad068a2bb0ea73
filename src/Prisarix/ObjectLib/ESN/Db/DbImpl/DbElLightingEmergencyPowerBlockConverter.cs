/*
 * Migrates an old per-record boolean column into the lighting purpose field. For each converter
 * entry it reads the column named by OldName from every lighting record, maps true to emergency
 * light and false to work light, saves the object, then drops the column. Each pass is wrapped in
 * BeginUpdateTypedSources and EndUpdateTypedSources, and progress is a percentage over records
 * times entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Wpf;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public class DbElLightingEmergencyPowerBlockConverter
    {
        public static void Convert(IDataSource datasource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
        {
            progressState.ProgressHeaderText = ElsLocalizationDictionary.КонвертированиеБД_Светильник_Наличие_блока_аварийного_питиния.GetLocalizedString();
            var ltTable = datasource.DataTypedSources[typeof(DbElLighting)];
            // sum is the record count times the number of converter entries. For example, 2
            // entries and 50 records give 100, so each converted record adds 1 percent; records
            // with a null old value add nothing, so the bar may stop below 100.
            var sum = converters.Sum(cnvr => ltTable.DataObjects.Count);
            var percentOnOneProp = 100.0 / sum;
            var progress = 0.0;
            foreach (var converter in converters)
            {
                var dataObs = new List<IDataObject>();
                // Iteration runs over this snapshot of the records rather than the live
                // collection.
                dataObs.AddRange(ltTable.DataObjects);
                datasource.BeginUpdateTypedSources();
                foreach (var ltDo in dataObs)
                {
                    var oldValue = ltDo.GetSqlValue(converter.Value.OldName);
                    if (oldValue != null)
                    {
                        // The cast assumes the column holds a boolean; any other non-null type
                        // throws InvalidCastException.
                        var oldBooleanValue = (bool)oldValue;
                        Convert(ltDo, oldBooleanValue, ltTable);
                        progress += percentOnOneProp;
                        progressState.ProgressValue = (int)progress;
                    }
                }

                // The column is removed only after every record in this pass has been read.
                ltTable.RemoveSqlColumn(converter.Value.OldName);
                datasource.EndUpdateTypedSources();
            }
        }

        private static void Convert(IDataObject ltDo, bool oldValue, IDataTypedSource dataSource)
        {
            // Records whose item object is not a DbElLighting are skipped without saving.
            var dbLt = ((IItemObject)ltDo).Object as DbElLighting;

            if (dbLt == null) return;

            if (oldValue) dbLt.LightingPurpouse = ElLightingPurpouse.LT_EMERGENCY_LIGHT;
            else dbLt.LightingPurpouse = ElLightingPurpouse.LT_WORK_LIGHT;
            ((IItemObject)ltDo).SaveObject(dbLt);
        }

    }
}
