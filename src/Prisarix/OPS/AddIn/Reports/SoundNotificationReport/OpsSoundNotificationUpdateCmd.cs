/*
 * Sound variant of the notification update command. The base class closes documents, rebuilds the
 * report and shows errors; this class only supplies the sound records from the record service for
 * the loaded net.
 */
using System.Collections;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.OPS.AddIn.Reports.Notification;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.OPS.SoundService.Notification;

namespace Prisarix.OPS.AddIn.Reports.SoundNotificationReport
{
    public sealed class OpsSoundNotificationUpdateCmd : OpsNotificationUpdateCmdBase<OpsSoundNotificationReport>
    {
        public OpsSoundNotificationUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory, IOpsNotificationRecordService recordService)
            : base(caeApplication, messageBoxOutput, docReportSettings, netFactory, recordService)
        {
            
        }

        /// <summary>
        /// Called by the base CreateReport after the net is loaded; the sequence goes straight to
        /// DocBuilder.
        /// </summary>
        protected override IEnumerable GetRecords(IAcadNet net)
        {
            return RecordService.GetSoundRecords(net);
        }
    }
}
