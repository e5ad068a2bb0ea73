/*
 * Voice variant of the notification update command. The base class handles closing, rebuilding and
 * error display; this class only supplies the voice records from the record service for the loaded
 * net.
 */
using System.Collections;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.OPS.AddIn.Reports.Notification;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.OPS.SoundService.Notification;

namespace Prisarix.OPS.AddIn.Reports.VoiceNotificationReport
{
    public sealed class OpsVoiceNotificationUpdateCmd : OpsNotificationUpdateCmdBase<OpsVoiceNotificationReport>
    {
        public OpsVoiceNotificationUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory, IOpsNotificationRecordService recordService)
            : base(caeApplication, messageBoxOutput, docReportSettings, netFactory, recordService)
        {
            
        }

        /// <summary>
        /// Invoked by the base CreateReport once the net is loaded; the returned sequence feeds
        /// DocBuilder directly.
        /// </summary>
        protected override IEnumerable GetRecords(IAcadNet net)
        {
            return RecordService.GetVoiceRecords(net);
        }
    }
}
