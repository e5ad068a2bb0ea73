/*
 * Checks that the pipe database records used by tubes in the building model have filled
 * calculation tables. Each record needs a local resistance coefficient table and a pressure loss
 * table. Check defines two rules and runs them through DbParametersChecker. GetObjectsForCheck
 * turns the TubeModel objects in ModelObjects into distinct DbPipe records by looking up each
 * tube's PipeDbId.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка расчетных параметров труб
    /// </summary>
    public sealed class HtTubeCalculationParametersCheck : HtBuildingModelObjectsCheck
    {
        #region Конструкторы

        public HtTubeCalculationParametersCheck(IAcadNet net, IReadOnlyCollection<IBuildingModelObject> modelObjects)
            : base(net, modelObjects)
        {
            Text = HtAddinLocalizationDictionary.УстановкаРасчетныхПараметровТрубВБД.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.УстановкаРасчетныхПараметровТрубВБД.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            // Each rule fails when its table is null and also when the table has no rows. This is
            // stricter than LocalResistanceTablesSetInPipeDbCheck and
            // PreassureLossTablesSetInPipeDbCheck, which treat only a null table as missing. A
            // record with an empty pressure loss table fails the second rule here but passes
            // there.
            var dbPipesChecker = new DbParametersChecker<DbPipe>(this, new[]
                                                                           {
                                                                               new CheckerInfo<DbPipe>(
                                                                                   HtAddinLocalizationDictionary
                                                                                       .НеЗаданаТаблицаКоэффициентовМестныхСопротивленийДляТрубы__0__
                                                                                       .GetLocalizedString(),
                                                                                   dbPipe =>
                                                                                   dbPipe.CoefficientOfLocalResistance !=
                                                                                   null &&
                                                                                   dbPipe.
                                                                                       CoefficientOfLocalResistance.
                                                                                       Rows.Any()),
                                                                               new CheckerInfo<DbPipe>(
                                                                                   HtAddinLocalizationDictionary
                                                                                       .НеЗаданаТаблицаПотерьДавленияИСкоростейДляТрубы__0__
                                                                                       .GetLocalizedString(),
                                                                                   dbPipe =>
                                                                                   dbPipe.PipePreassureLoss != null &&
                                                                                   dbPipe.PipePreassureLoss.Rows.Any())
                                                                           });

            dbPipesChecker.Check(GetObjectsForCheck());
        }

        /// <summary>
        /// Each tube's PipeDbId is resolved through DbPipe.GetPipe. Ids that give no record return
        /// null and are dropped, so those tubes are not reported by this check. Distinct makes a
        /// record shared by several tubes appear once.
        /// </summary>
        private IEnumerable<DbPipe> GetObjectsForCheck()
        {
            return ModelObjects
                .OfType
                <TubeModel>()
                .Select(t => Prisarix.PipingDB.PipeProjectDatabase.DbPipe.GetPipe(t.PipeDbId))
                .Where(p => p !=        null)
                .Distinct();
        }

        #endregion
    }
}
