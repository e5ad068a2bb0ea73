/*
 * Menu command that sends the current document's specification through the ETM mail service. The
 * constructor stores the injected services. On every run, DoImpl builds a SpecificationSenderBase
 * from those services, gives it the document and lets it do the sending. IsVisible and Supported
 * decide whether the command is shown and whether it can be used.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;

namespace Prisarix.ObjectLib.WireCommon.Etm
{
    using Web.Services.ETMSendMail;
    using Acad;
    using CAE.IFaces;
    using Guard;
    using Platform.Application;

    public sealed class SendSpecificationCmd<TUpdateCmd> : DocReportCommand<Specification>
        where TUpdateCmd : SpecificationUpdateCmd<WireSpecificationFloor, ScsFloorContour>
    {
        private readonly ICursor _cursor;
        private readonly IDialogStack _dialogStack;
        private readonly IApplicationInformation _applicationInformation;
        private readonly IDirectories _directories;
        private readonly ICheckInternetConnectionService _checkInternetConnection;
        private readonly IGlobVarsService _globVarsService;
        private readonly IEtmSendMailService _etmSendMailService;

        public SendSpecificationCmd(
            ICaeApplication caeApplication,
            IMessageBox messageBoxOutput,
            ICursor cursor,
            IDialogStack dialogStack,
            IApplicationInformation applicationInformation,
            IDirectories directories,
            ICheckInternetConnectionService checkInternetConnection,
            IDocReportSettingsService docReportSettings,
            IGlobVarsService globVarsService,
            IEtmSendMailService etmSendMailService) :
          base(caeApplication, messageBoxOutput, docReportSettings)
        {
            // These three services are null-checked before any field is assigned, so a missing one
            // stops construction. The first three parameters go to the base report command.
            ThrowIf.Argument.IsNull(etmSendMailService, nameof(etmSendMailService));
            ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            ThrowIf.Argument.IsNull(checkInternetConnection, nameof(checkInternetConnection));
            _cursor = cursor;
            _dialogStack = dialogStack;
            _applicationInformation = applicationInformation;
            _directories = directories;
            _checkInternetConnection = checkInternetConnection;
            _globVarsService = globVarsService;
            _etmSendMailService = etmSendMailService;
        }

        /// <summary>
        /// The command is shown only while the product language is Russian; any other language
        /// hides it.
        /// </summary>
        public override bool IsVisible => _globVarsService.Language == ProductLanguage.Ru;

        public override void DoImpl()
        {
            // A new sender is created on each run, so no sender state carries over between
            // invocations.
            var sender = new SpecificationSenderBase<TUpdateCmd>(
              CaeApplication,
              MessageBoxOutput,
              _cursor,
              _dialogStack,
              _applicationInformation,
              _directories,
              _etmSendMailService);
            sender.SetDocument(Document);

            // If the sender derives no specification from the document, the command ends quietly
            // without sending anything.
            if (sender.Specification is null)
                return;

            sender.SendSpecificationToEtm();
        }

        /// <summary>
        /// The command is usable only when the base report command is supported and the connection
        /// service reports ETM support through IsEtnmSupported.
        /// </summary>
        public override bool Supported => base.Supported && _checkInternetConnection.IsEtnmSupported;
    }
}
