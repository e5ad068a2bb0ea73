/*
 * Report command that builds the document in the current drawing by handing its document object to
 * the register creator. It is enabled only while a drawing file is open, and it skips the report
 * pattern check. The constructor rejects a null creator or document service.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Report.Ugo
{
    [FullLicenseCommand]
    public sealed class UgoListCreateDwgCommand : DocReportCommand<Prisarix.CAE.UgoList>, ICommandNoActivateMainForm
    {
        private readonly IUgoRegisterCreator _ugoRegisterCreator;
        private readonly ICwCadDocService _cwCadDocService;

        public UgoListCreateDwgCommand(ICaeApplication caeApplication,
            IMessageBox messageBoxOutput,
            IUgoRegisterCreator registerCreator,
            ICwCadDocService cwCadDocService, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(registerCreator, "registerCreator");
            Guard.ThrowIf.Argument.IsNull(cwCadDocService, "cwCadDocService");

            _ugoRegisterCreator = registerCreator;
            _cwCadDocService = cwCadDocService;
        }

        public override bool Enabled
        {
            get
            {
                // The command is enabled when the document service reports a current drawing file
                // name; a null or empty name disables it.
                string fileName;
                _cwCadDocService.GetCurrentDwg(out fileName);

                return !string.IsNullOrEmpty(fileName);
            }
        }

        /// <summary>
        /// Reports the pattern as valid unconditionally.
        /// </summary>
        protected override bool CheckReportPattern()
        {
            return true;
        }

        public override void DoImpl()
        {
            _ugoRegisterCreator.CreateDoc(DocumentObject);
        }
    }
}
