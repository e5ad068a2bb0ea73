/*
 * Flags stand pipes whose pipe parts lack a database reference. For each stand pipe in the net,
 * one error is raised if any of its parts has an empty reference; otherwise the stand counts as a
 * success.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    /// <summary>
    /// Проверка установки ссылки на БД для труб стояков.
    /// </summary>
    internal sealed class StandTubeDbIdSetCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public StandTubeDbIdSetCheck(IAcadNet net) :
            base(net)
        {
            Text = PipingCommonLocalizationDictionary.ПривязкаТрубСтояков.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.Проверка_ЧтоУСтояковЗаданаПривязкаТрубКБД.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (TbStandPipe standPipe in AcadNet.Nodes.OfType<TbStandPipe>())
            {
                // Any stops at the first part with an empty reference, so a stand gets at most one
                // error however many parts are unbound; a stand with no parts passes.
                if (standPipe.GetPipeParts().Any(pipe => pipe.IsEmptyDbRef()))
                {
                    var newCheckObj = new CaeCheckErrorObj(PipingCommonLocalizationDictionary.НеВыбранаПривязкаТрубКБД.GetLocalizedString());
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
