/*
 * Reports pipe database records that have no local resistance coefficient table. Check walks the
 * records from the inherited GetDbPipes. It adds one error entry for each record whose table is
 * null and counts the rest as successes, so each record adds exactly one to one of the two
 * counters.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка наличия таблицы коэффициентов местных сопротивлений
    /// </summary>
    internal sealed class LocalResistanceTablesSetInPipeDbCheck : TablesSetInPipeDbCheck
    {
        public LocalResistanceTablesSetInPipeDbCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary
                       .ТаблицаКоэффициентовМестныхСопротивлений.GetLocalizedString();
            NameOfCheck =
                HtAddinLocalizationDictionary
                    .Проверка_ЧтоУТрубопроводовВыбранаТаблицаКоэффициентовМестныхСопротивлений.GetLocalizedString();
        }


        /// <summary>
        /// Only a null table counts as missing. A table that is present but has no rows passes
        /// here.
        /// </summary>
        protected override void Check()
        {
            // Осуществляем проверки.
            foreach (var dbPipe in GetDbPipes())
            {
                // Если нет таблицы КМС
                if (dbPipe.CoefficientOfLocalResistance == null)
                {
                    // The error points to the database record through its id and the DbPipe type,
                    // not to an object in the drawing.
                    var errorObject = new CaeCheckErrorObj(GetErrorMessage(dbPipe))
                                          {
                                              DataBaseErrorObjectId = dbPipe.DbId,
                                              DataObjType = typeof(DbPipe)
                                          };
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                }
                else
                    CountSuccObject++;
            }
        }

        /// <summary>
        /// Puts the record's DbName into the {0} slot of the localized message.
        /// </summary>
        private string GetErrorMessage(IDbPipe dbPipe)
        {
            return
                string.Format(
                    HtAddinLocalizationDictionary
                        .У_0_НеВыбранаТаблицаКоэффициентовМестныхСопротивлений.GetLocalizedString(),
                    dbPipe.DbName);
        }
    }
}
