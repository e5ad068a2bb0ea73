/*
 * Checks that every TbTrace node in the net is bound to the database on all of its threads. A
 * trace that has at least one thread with an empty database reference gets a single error that
 * carries the trace itself. Any other trace adds one to the success count.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка труб на привязку к БД
    /// </summary>
    internal sealed class PipeDbIdSetCheck : CaeBaseCheck
    {
        #region Конструкторы

        public PipeDbIdSetCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.ПривязкаТруб.GetLocalizedString();
            NameOfCheck =
                HtAddinLocalizationDictionary
                    .Проверка_ЧтоУТрубЕстьПривязкаКБД.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            foreach (
                var t in
                    AcadNet.Nodes
                           .OfType
                           <TbTrace>()
            )
            {
                // Any stops at the first unbound thread, so a trace with three unbound threads
                // still gives one error. A trace with no threads counts as a success, because Any
                // is false on an empty sequence.
                if (t.Threads.Any(i => i.IsEmptyDbRef()))
                {
                    var errorObject =
                        new CaeCheckErrorObj(HtAddinLocalizationDictionary
                                                 .НеВыбранаПривязкаТрубыКБД.GetLocalizedString());
                    errorObject.AddErrorObj(t);
                    ErrorList.Add(errorObject);
                    CountErrorObject++;
                }
                else
                    CountSuccObject++;
            }
        }

        #endregion
    }
}
