/*
 * Rebuilds the schema model with ModelCreator and stores it on the report document's Schema
 * property, without drawing anything. The result is assigned as returned, so a null model replaces
 * any earlier schema.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.OPS.AddIn.Modul;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.OPS.Reports.SchemaReport;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport
{
    internal sealed class OpsSchemaUpdateCmd : DocReportCommand<OpsSchemaReport>
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly IAcadCmdService _acadCmdService;

        public OpsSchemaUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory, IAcadCmdService acadCmdService) : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));
            _netFactory = netFactory;
            _acadCmdService = acadCmdService;
        }

        /// <summary>
        /// The report pattern is not checked here, so this check does not block the command.
        /// </summary>
        protected override bool CheckReportPattern() => true;


        public override void DoImpl()
        {
            var modelCreator = new ModelCreator(_netFactory, _acadCmdService);
            DocumentObject.Schema = modelCreator.CreateModel();
        }
    }
}
