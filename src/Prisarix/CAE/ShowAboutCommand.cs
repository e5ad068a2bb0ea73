using System.Windows;
using Prisarix.SelreLio;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Project;
using Prisarix.Platform.UI.AboutApplicationWindow;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    /// <inheritdoc />
    public sealed class ShowAboutCommand : ICommand
    {
        private readonly IApplicationInformation _applicationInformation;
        private readonly ICSoftLicenseChecker _zenvaLiaLicenseChecker;
        private readonly IDialogStack _dialogStack;
        private readonly ICopyrightService _copyrightService;
        private readonly IRegWizardStarterService _regWizardStarterService;

        public ShowAboutCommand(IApplicationInformation applicationInformation,
            ICSoftLicenseChecker zenvaLiaLicenseChecker,
            IDialogStack dialogStack,
            ICopyrightService copyrightService,
            IRegWizardStarterService regWizardStarterService)
        {
            // All five dependencies are rejected here if null, so Do can use the fields without
            // checks.
            Guard.ThrowIf.Argument.IsNull(regWizardStarterService);
            Guard.ThrowIf.Argument.IsNull(copyrightService);
            Guard.ThrowIf.Argument.IsNull(applicationInformation);
            Guard.ThrowIf.Argument.IsNull(zenvaLiaLicenseChecker);
            Guard.ThrowIf.Argument.IsNull(dialogStack);
            _applicationInformation = applicationInformation;
            _zenvaLiaLicenseChecker = zenvaLiaLicenseChecker;
            _dialogStack = dialogStack;
            _copyrightService = copyrightService;
            _regWizardStarterService = regWizardStarterService;
        }

        /// <inheritdoc />
        public bool Supported => true;

        /// <inheritdoc />
        public bool IsVisible => true;

        /// <inheritdoc />
        public bool Enabled => true;

        /// <inheritdoc />
        public object Target { get => null; set { } }

        /// <inheritdoc />
        public void Do()
        {
            LicenseStatusResult licenseStatus;

            // On Zw the license checker is never called. ProjectInfoService.IsFv alone picks
            // Unlimited or Demo, and each comes with its own localized text.
            if (CwPlatform.CadPlatform == CadPlatform.Zw)
            {
                // Для v18 анализ лицензии вызывает подвисание при первом запуске, поэтому решено просто зашить режим в при первой поставке
                licenseStatus = ProjectInfoService.IsFv
                    ? new LicenseStatusResult(LicenseStatus.Unlimited, PlatformLocalizationDictionary.EvosDemonstration.GetLocalizedString())
                    : new LicenseStatusResult(LicenseStatus.Demo, PlatformLocalizationDictionary.EvosDemonstrationPlatform.GetLocalizedString());
            }
            else
            {
                // On every non-Zw platform, the status comes only from the injected checker.
                licenseStatus = _zenvaLiaLicenseChecker.CheckLicense();
            }

            // A new window is built on every call and shown over the owner that the dialog stack
            // supplies.
            new AboutApplicationWindow(_applicationInformation, licenseStatus, _copyrightService, _regWizardStarterService).ShowDialogOnOwner(_dialogStack);
        }
    }
}
