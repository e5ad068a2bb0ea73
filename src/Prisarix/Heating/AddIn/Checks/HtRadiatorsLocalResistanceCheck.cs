/*
 * Checks that each radiator database record used on the plan has a non-zero local resistance
 * coefficient. Check collects the DbRadiator of every Radiator node in AcadNet and removes
 * duplicates. It then hands the records to a DbParametersChecker with a single rule, so problems
 * are reported per database record rather than per placed radiator.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Heating.DbObjects;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка задачи КМС для установленных на плане радиаторов
    /// </summary>
    public sealed class HtRadiatorsLocalResistanceCheck : CaeBaseCheck
    {
        #region Конструкторы

        public HtRadiatorsLocalResistanceCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.УстановкаКМСРадиаторовВБД.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.ПроверкаЗаданияКМСВБазеДанныхДляУстановленныхНаПланРадиаторов.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            // The only rule is true when LocalResistanceCoefficient is not zero. A zero value is
            // treated as a coefficient that was never set.
            var dbRadiatorsChecker = new DbParametersChecker<DbRadiator>(this, new[]
                                                                                   {
                                                                                       new CheckerInfo<DbRadiator>(
                                                                                           PipingCommonLocalizationDictionary
                                                                                               .НеЗаданКоэффициентСопротивления
                                                                                               .GetLocalizedString(),
                                                                                           radiator =>
                                                                                           !radiator
                                                                                                .LocalResistanceCoefficient
                                                                                                .IsZero())
                                                                                   });

            // Several radiators of the same type share one record. Distinct collapses them, so
            // five placed radiators that use one record lead to one check, not five.
            var dbRadiators = AcadNet.Nodes
                                          .OfType<Radiator>()
                                          .Select(r => r.DbRadiator)
                                          .Distinct();

            dbRadiatorsChecker.Check(dbRadiators);
        }

        #endregion
    }
}
