/*
 * Checks every SmoothPipesCase node in the net for pipe database ids that resolve to a pipe. For
 * each case the primary and discharge pipe ids are always looked up, and the bypass id only when
 * the case has a bypass; each lookup that returns null adds its own error entry naming the case
 * and raises the error count. A case with no failed lookup counts once as a success, so one case
 * adds from zero to three errors but never errors and a success together.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    internal sealed class RegisterPipesDbIdSetCheck : CaeBaseCheck
    {
        public RegisterPipesDbIdSetCheck(IAcadNet net) : base(net)
        {
            Text = Text = HtAddinLocalizationDictionary.ПривязкаТрубРегистра.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.Проверка_ЧтоУРадиаторовЕстьПривязкаКБД.GetLocalizedString();
        }
        protected override void Check()
        {
            foreach (var n in AcadNet.Nodes)
            {
                if (n is not SmoothPipesCase pipeCase) continue;
                // The flag lets the three separate lookups each record a failure while the success
                // count is decided once, after all of them.
                var noErrors = true;

                if (PipeProjectDatabase.DbPipe.GetPipe(pipeCase.PrimaryPipeId) == null)
                {
                    var errorObj = new CaeCheckErrorObj(HtAddinLocalizationDictionary.УРегистраНеВыбранаПривязкаОсновнойТрубыРегистраКБД.GetLocalizedString());
                    errorObj.AddErrorObj(pipeCase);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    noErrors = false;
                }


                if (PipeProjectDatabase.DbPipe.GetPipe(pipeCase.DischargePipeId) == null)
                {
                    var errorObj = new CaeCheckErrorObj(HtAddinLocalizationDictionary.УРегистраНеВыбранаПривязкаТрубыОбвязкиКБД.GetLocalizedString());
                    errorObj.AddErrorObj(pipeCase);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    noErrors = false;
                }


                // The && short-circuits, so when IsPresentBypass is false the bypass id is never
                // looked up and cannot produce an error.
                if (pipeCase.IsPresentBypass && PipeProjectDatabase.DbPipe.GetPipe(pipeCase.BypassPipeId) == null)
                {
                    var errorObj = new CaeCheckErrorObj(HtAddinLocalizationDictionary.УРегистраНеВыбранаПривязкаТрубыБайпасаКБД.GetLocalizedString());
                    errorObj.AddErrorObj(pipeCase);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    noErrors = false;
                }

                if (noErrors) CountSuccObject++;
            }
        }
    }
}
