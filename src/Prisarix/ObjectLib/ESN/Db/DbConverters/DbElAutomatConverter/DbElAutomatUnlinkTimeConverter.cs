/*
 * Moves an old automat column value into UnlinkTimeScale and then drops that column. Each
 * converter entry runs as its own Begin/EndUpdateTypedSources batch over every DbElAutomat object.
 * Progress is split evenly across converters times objects, for example 2 converters and 50
 * objects advance by 1 per converted value. Only non-null old values advance it, so the bar can
 * finish below 100.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter;

public static class DbElAutomatUnlinkTimeConverter
{
    public static void Convert(IDataSource datasource, 
                                       Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, 
                                       IProgressState progressState)
    {
        progressState.ProgressHeaderText = ElsLocalizationDictionary.КонвертированиеБД_Автомат.GetLocalizedString();

        var ltTable = datasource.DataTypedSources[typeof(DbElAutomat)];

        int total = converters.Sum(cnvr => ltTable.DataObjects.Count);
        double part = 100.0 / total;
        double current = 0;

        foreach (var cnvr in converters)
        {
            datasource.BeginUpdateTypedSources();
            foreach (var dobj in ltTable.DataObjects)
            {
                // The unboxing cast in the next step needs this value to be a boxed double.
                var oldVal = dobj.GetSqlValue(cnvr.Value.OldName);

                if (oldVal != null)
                {
                    Convert(dobj, (double) oldVal);

                    current += part;
                    progressState.ProgressValue = (int) current;
                }
            }
            // The old column is removed only after every object has been read for this converter.
            ltTable.RemoveSqlColumn(cnvr.Value.OldName);

            datasource.EndUpdateTypedSources();
        }
    }

    private static void Convert(IDataObject automatDo, double oldUnlinkTime)
    {
        var automat = ((IItemObject)automatDo).Object as DbElAutomat;
        
        if (automat == null)
            return;

        // Only an empty or whitespace scale is replaced, so a value already set survives. The
        // invariant culture always writes a dot decimal, so 0.2 becomes "0.2".
        if (string.IsNullOrWhiteSpace(automat.UnlinkTimeScale))
        {
            automat.UnlinkTimeScale = oldUnlinkTime.ToString(CultureInfo.InvariantCulture);

            ((IItemObject) automatDo).SaveObject(automat);
        }
    }
}
