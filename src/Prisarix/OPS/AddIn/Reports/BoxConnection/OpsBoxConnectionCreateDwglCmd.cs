/*
 * Report command for the box connection report: when run, it passes a newly created WsReportTable
 * and the command's DocumentObject to CadDwgDataGenerator.GenerateCadDocument to build a CAD
 * drawing.
 */
using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.OPS.AddIn.Reports.BoxConnection
{
    [FullLicenseCommand]
    internal sealed class OpsBoxConnectionCreateDwglCmd : DocReportCommand<OpsBoxConnectionReport>, ICommandNoActivateMainForm
    {
        /// <summary>
        /// Passes every dependency straight to the base command and keeps no state of its own.
        /// </summary>
        public OpsBoxConnectionCreateDwglCmd([NotNull] ICaeApplication caeApplication, [NotNull] IMessageBox messageBoxOutput,
            [NotNull] IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
        }

        public override void DoImpl()
        {
            CadDwgDataGenerator.GenerateCadDocument(new WsReportTable(), DocumentObject);
        }
    }
}
