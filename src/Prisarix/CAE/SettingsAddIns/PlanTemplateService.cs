/*
 * Checks and stores the plan template path held in the common system settings. The three services
 * are injected and checked for null at construction. SetPlanTemplate takes either an empty path,
 * which is stored without checking, or a path that the engineering project service reports it can
 * open. Any other path leaves the setting unchanged and only shows a localized message.
 */
namespace Prisarix.CAE.SettingsAddIns
{
    using Prisarix.Platform.Localization;
    using Prisarix.Platform.PlatformIfaces;
    using Prisarix.Extensions;
    using Prisarix.Utils;
    using Prisarix.CAE.Localization;
    using Prisarix.Acad.Interop.NativeComponent;

    [Component]
    internal sealed class PlanTemplateService : IPlanTemplateService
    {
        private readonly IMessageBox _messageBox;
        private readonly IEngProjectService _engProjectService;
        private readonly ICommonSystemSettings _commonSystemSettings;

        public PlanTemplateService(IMessageBox messageBox, IEngProjectService engProjectService, ICommonSystemSettings commonSystemSettings)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
            _messageBox = messageBox;
            _engProjectService = engProjectService;
            _commonSystemSettings = commonSystemSettings;
        }

        public void SetPlanTemplate(string filePath)
        {
            // A null path throws here, so only the empty string reaches the shortcut below.
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            // An empty path clears the template without trying to open a file.
            if (filePath.IsEmpty() || _engProjectService.CheckCanOpenFile(filePath))
            {
                _commonSystemSettings.SystemSettings.PlanTeplate = filePath;
                return;
            }
            // The stored template stays unchanged in this case.
            _messageBox.Show(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ФайлШаблонаПоврежден));
        }
    }
}
