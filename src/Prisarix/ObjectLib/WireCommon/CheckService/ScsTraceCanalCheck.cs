/*
 * Check that flags each SCS wire trace segment in the net that has no canal, and can repair it.
 * Segments that have a canal are counted as successes. Each segment without one gets its own error
 * object holding that segment and adds one to the error count. A repair takes the segment back out
 * of an error object and asks the empty canal creator service to create an empty canal for it.
 * Single repairs and bulk repairs both go through the same Repair method.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CheckService
{
    public sealed class ScsTraceCanalCheck : CaeBaseCheck, IAutoRepairCheck
    {
        private readonly IEmptyTraceCanalCreatorService _emptyTraceCanalCreatorService;

        public ScsTraceCanalCheck(IAcadNet net, IEmptyTraceCanalCreatorService emptyTraceCanalCreatorService) 
            : base(net)
        {
            ThrowIf.Argument.IsNull(emptyTraceCanalCreatorService,nameof(emptyTraceCanalCreatorService));
            _emptyTraceCanalCreatorService = emptyTraceCanalCreatorService;

            Text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.CHECK_SCS_TRACE_CANAL);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.CHECK_SCS_TRACE_CANAL_NAME);
        }

        protected override void Check()
        {
            foreach (var traceScs in AcadNet.Nodes.OfType<IScsWireTraceSegment>())
            {
                if (traceScs.Canal == null)
                {
                    var errObj = new CaeCheckErrorObj(LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.CHECK_SCS_TRACE_CANAL_ERROR_TEXT));
                    errObj.AddErrorObj(traceScs);
                    ErrorList.Add(errObj);
                    CountErrorObject++;
                }
                else
                    CountSuccObject++;
            }
        }

        public void AutoRepair(CaeCheckErrorObj erroObj)
        {
            Repair(erroObj);
        }

        private void Repair(CaeCheckErrorObj erroObj)
        {
            var wire = this.GetRepairObject<IScsWireTraceSegment>(erroObj);

            // An error object that yields no wire trace segment is skipped and nothing is created
            // for it.
            if (wire != null)
            {
                _emptyTraceCanalCreatorService.CreateEmptyTraceCanal(wire);
            }
        }

        public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
        {
            errorObjs.ForEach(Repair);
        }
    }
}
