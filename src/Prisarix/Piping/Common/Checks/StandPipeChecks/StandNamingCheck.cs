/*
 * Flags stand pipes that have no trunk name. Each stand pipe in the net is counted once: as an
 * error with its own error object when its name is null or empty, otherwise as a success.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    /// <summary>
    /// Проверка корректности наименования стояков. Все стояки должны иметь строковое наименование, больше ничего требоваться не будет.
    /// </summary>
    internal sealed class StandNamingCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public StandNamingCheck(IAcadNet net) : base(net)
        {
            Text = PipingCommonLocalizationDictionary.НаименованиеСтояков.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкаНаименованияСтояков.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (TbStandPipe standPipe in AcadNet.Nodes.OfType<TbStandPipe>())
            {
                // A name made only of spaces passes, since only null and empty are rejected; the
                // uniqueness and integrity checks group stands by this same name.
                if (string.IsNullOrEmpty(standPipe.TrunkName))
                {
                    var newCheckObj = new CaeCheckErrorObj(PipingCommonLocalizationDictionary.НедопустимоеИмяДляСтояка.GetLocalizedString());
                    newCheckObj.AddErrorObj(standPipe);
                    ErrorList.Add(newCheckObj);
                    ++CountErrorObject;                    
                }
                else
                    ++CountSuccObject;
            }
        }
    }
}
