/*
 * Checks the database bindings of each Radiator node in the net. The radiator must have its own
 * record with a positive volume, a pipe record, and a bypass pipe id when a bypass is present. The
 * checks run independently and each adds its own error entry. A radiator counts as a success only
 * if none of them failed.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка радиаторов на привязку к БД
    /// </summary>
    internal sealed class RadiatorDbIdSetCheck : CaeBaseCheck
    {
        #region Конструкторы

        public RadiatorDbIdSetCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.ПривязкаРадиаторов.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary
                              .Проверка_ЧтоУРадиаторовЕстьПривязкаКБД.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            foreach (
                var radiator in
                    AcadNet.Nodes.OfType<Radiator>()
            )
            {
                // This flag links the separate checks together. One radiator can add up to three
                // to CountErrorObject, but at most one to CountSuccObject.
                var dbSettedChecker = true;

                // должна быть привязка к БД
                if (radiator.IsEmptyDbRef())
                {
                    var errorObject =
                        new CaeCheckErrorObj(HtAddinLocalizationDictionary
                                                 .НеВыбранаПривязкаРадиатораКБД.GetLocalizedString());
                    errorObject.AddErrorObj(radiator);
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                    dbSettedChecker = false;
                }
                else if (radiator.Db.Volume <= 0)
                {
                    // Volume is read only when the radiator has a database binding, so an unbound
                    // radiator gets a binding error but no volume error. A volume of zero or less
                    // fails.
                    var errorObject =
                        new CaeCheckErrorObj(HtAddinLocalizationDictionary
                                                 .УРадиатораВБДНеЗаданОбъем.GetLocalizedString());
                    errorObject.AddErrorObj(radiator);
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                    dbSettedChecker = false;
                }

                // The pipe binding is checked whether or not the radiator itself is bound.
                if (radiator.DbPipe == null)
                {
                    var errorObject =
                        new CaeCheckErrorObj(HtAddinLocalizationDictionary
                                                 .НеВыбранаПривязкаТрубыКБД.GetLocalizedString());
                    errorObject.AddErrorObj(radiator);
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                    dbSettedChecker = false;
                }

                // A bypass pipe id is required only when IsPresentBypass is true, and an id of
                // zero or less counts as unbound.
                if (radiator.IsPresentBypass && radiator.BypassPipeId <= 0)
                {
                    var errorObject =
                        new CaeCheckErrorObj(HtAddinLocalizationDictionary
                                                 .НеВыбранаПривязкаТрубыБайпасаКБД.GetLocalizedString());
                    errorObject.AddErrorObj(radiator);
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                    dbSettedChecker = false;
                }


                // For example, a radiator with no database binding and no pipe record produces two
                // errors and no success.
                if (dbSettedChecker)
                    CountSuccObject++;
            }
        }

        #endregion
    }
}
