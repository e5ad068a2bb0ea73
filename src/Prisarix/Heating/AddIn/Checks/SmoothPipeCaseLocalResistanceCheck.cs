/*
 * Flags each smooth-pipes case whose local resistance coefficient is zero. It passes itself and a
 * one-rule list to the generic parameter checker: the rule's predicate holds when the coefficient
 * is not zero, and the localized text goes with a case that fails it.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.AddIn.Checks
{
    public sealed class SmoothPipeCaseLocalResistanceCheck : CaeBaseCheck
    {
        public SmoothPipeCaseLocalResistanceCheck(IAcadNet net) : base(net)
        {
            Text = Text = HtAddinLocalizationDictionary.УстановкаКМСРегистров.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.ПроверкаЗаданияКМСУстановленныхНаПланРегистров.GetLocalizedString();
        }

        protected override void Check()
        {
            // Distinct drops repeated node references, so a case that appears twice in the net's
            // node list reaches the checker only once.
            new AcadObjectsParametersChecker<SmoothPipesCase>(this, new List<CheckerInfo<SmoothPipesCase>>
            {
                new(PipingCommonLocalizationDictionary.РегистрБезКМС.GetLocalizedString(), pipeCase=>!pipeCase.LocalResistanceCoefficient.IsZero())
            }).Check(AcadNet.Nodes.OfType<SmoothPipesCase>().Distinct());
        }
    }
}
