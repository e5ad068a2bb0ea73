/*
 * Checks that every collector on the net has a non-zero local resistance coefficient. It does this
 * by handing each distinct collector node to a generic parameter checker that holds a single rule.
 * The checker is built around this check, so its results are recorded against this check rather
 * than counted here.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Collector;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Класс проверки значения КМС
    /// </summary>
    public sealed class CollectorLocalResistanceCheck : CaeBaseCheck
    {
        #region Constructors

        /// <summary>
        /// Конструктор проверки значения КМС
        /// </summary>
        public CollectorLocalResistanceCheck(IAcadNet net) : base(net)
        {
            Text = HtAddinLocalizationDictionary.УстановкаКМСКоллекторов.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.ПроверкаЗаданияКМСУстановленныхНаПланКоллекторов.GetLocalizedString();
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Проверка
        /// </summary>
        protected override void Check()
        {
            // There is one rule, captioned with the localized local-resistance name. It passes a
            // collector only when LocalResistanceCoefficient is not zero; any zero value is
            // reported for that collector.
            var checker = new AcadObjectsParametersChecker<Collector>(this, new List<CheckerInfo<Collector>>() { new CheckerInfo<Collector>(PipingCommonLocalizationDictionary.КМС.GetLocalizedString(), collector => !collector.LocalResistanceCoefficient.IsZero()) });

            // Distinct drops repeated collector entries under the collectors' equality, so none of
            // them is checked or counted twice.
            checker.Check(AcadNet.Nodes.OfType<Collector>().Distinct());
        }

        #endregion
    }
}
