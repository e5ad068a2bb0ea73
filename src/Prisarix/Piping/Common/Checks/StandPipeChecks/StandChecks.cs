/*
 * Groups five stand checks (naming, integrity, unique names, tube Db id set and vertical geometry)
 * under one parent check that has localized text and a name. Each child check is built on the same
 * net as the parent.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    public sealed class StandChecks : CaeBaseCheck
    {
        public StandChecks(IAcadNet net) : base(net)
        {
            Text = PipingCommonLocalizationDictionary.Стояки.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкиКорректностиСтояков.GetLocalizedString();
            AddChildCheck(new StandNamingCheck(net));
            AddChildCheck(new StandIntegrityCheck(net));
            AddChildCheck(new StandUniqNameCheck(net));
            AddChildCheck(new StandTubeDbIdSetCheck(net));
            AddChildCheck(new StandVerticalGeometryCheck(net));
        }
    }
}
