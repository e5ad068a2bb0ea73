/*
 * Splits accessory-like rows out of the DbScsGutterBolting table. Rows whose type is CONNECTOR,
 * CRONSH, HUNGER or OTHER are copied into new DbScsGcBoltingAccessoryUnits records in that type's
 * typed source and then removed from this one. Rows of any other type stay where they are. Each
 * copy takes the base database data, Mass, CountPerBox and a DbOtherName chosen from the element
 * type.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    /// <summary>
    /// Конвертер для БД лоткового крепления в БД аксессуаров лоткового крепления
    /// </summary>
    public sealed class DbGcBoltingAccessoryConverter : IDbConverter
    {
        /// <inheritdoc />
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Looked up only when the first matching row is met and then reused. It stays null
            // when no row needs moving.
            IDataTypedSource accBoltTypedSource = null;
            var отдельныеУпакованныеЭЛементы = new List<IDataObject>();
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                var gcBolting = dataObject.Object as DbScsGutterBolting;
                if (gcBolting is null)
                {
                    continue;
                }

                // This outer switch decides which rows move; the inner switch below only picks the
                // name each moved row gets.
                switch (gcBolting.СanalBoltingType)
                {
                    case ScsGutterBoltingTypeEnum.CONNECTOR:
                    case ScsGutterBoltingTypeEnum.CRONSH:
                    case ScsGutterBoltingTypeEnum.HUNGER:
                    case ScsGutterBoltingTypeEnum.OTHER:
                        отдельныеУпакованныеЭЛементы.Add(dataObject);
                        var accBolting = new DbScsGcBoltingAccessoryUnits();
                        accBolting.SetDbDataFrom(gcBolting);
                        accBolting.Mass = gcBolting.Mass;
                        // Read through the source getter, so a stored count of 0 or less arrives
                        // here as 1.
                        accBolting.CountPerBox = gcBolting.CountPerBox;
                        switch (gcBolting.СanalBoltingType)
                        {
                            case ScsGutterBoltingTypeEnum.CONNECTOR:
                                // The localized text is resolved now and saved as plain text, so
                                // the stored name follows the language active during conversion.
                                accBolting.DbOtherName = WireCommonLocalizationDictionary.Соединители.GetLocalizedString();
                                break;
                            case ScsGutterBoltingTypeEnum.CRONSH:
                                accBolting.DbOtherName = WireCommonLocalizationDictionary.Кронштейны.GetLocalizedString();
                                break;
                            case ScsGutterBoltingTypeEnum.HUNGER:
                                accBolting.DbOtherName = WireCommonLocalizationDictionary.Подвес.GetLocalizedString();
                                break;
                            case ScsGutterBoltingTypeEnum.OTHER:
                                // OTHER keeps the free-form name already entered on the bolting
                                // row.
                                accBolting.DbOtherName = gcBolting.DbOtherName;
                                break;
                        }

                        if (accBoltTypedSource is null)
                        {
                            // The cast throws InvalidCastException if the given source does not
                            // implement IDataSourceProvider.
                            accBoltTypedSource = ((IDataSourceProvider)dataTypedSource).DataSource.DataTypedSources[typeof(DbScsGcBoltingAccessoryUnits)];
                        }
                        accBoltTypedSource.AddNewDataObject().SaveObject(accBolting);
                        break;
                }
            }
            // Removal waits until the loop ends so that the DataObjects sequence is not changed
            // while it is being enumerated.
            foreach (var iDataObject in отдельныеУпакованныеЭЛементы)
            {
                dataTypedSource.RemoveDataObject(iDataObject);
            }
        }

        /// <inheritdoc />
        public int PriorityLevel => 0;
    }
}
