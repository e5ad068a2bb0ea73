/*
 * Reports pipe database records that have no pressure loss and velocity table. Check iterates the
 * records from the inherited GetDbPipes. Each record with a null table becomes one error tied to
 * its database id and type, and each other record adds one success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn.Checks
{
    internal sealed class PreassureLossTablesSetInPipeDbCheck : TablesSetInPipeDbCheck
    {
        #region Конструкторы

        public PreassureLossTablesSetInPipeDbCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary
                       .ТаблицаПотерьДавленияИСкоростей.GetLocalizedString();
            NameOfCheck =
                HtAddinLocalizationDictionary
                    .Проверка_ЧтоУТрубопроводовВыбранаТаблицаПотерьДавленияИСкоростей.GetLocalizedString();
        }

        #endregion

        #region Методы

        /// <summary>
        /// Only a null table is treated as missing. An empty table passes this check.
        /// </summary>
        protected override void Check()
        {
            // Осуществляем проверки.
            foreach (var dbPipe in GetDbPipes())
            {
                // Если нет таблицы потерь давления
                if (dbPipe.PipePreassureLoss == null)
                {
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
        /// Fills the {0} placeholder of the localized message with the record's DbName.
        /// </summary>
        private string GetErrorMessage(IDbPipe dbPipe)
        {
            return string.Format(
                HtAddinLocalizationDictionary
                    .У_0_НеВыбранаТаблицыПотерьДавленияИСкоростей.GetLocalizedString(),
                dbPipe.DbName);
        }

        #endregion
    }
}
