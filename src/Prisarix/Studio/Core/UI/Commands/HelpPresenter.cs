/*
 * Opens user help in one of two ways: a local file taken from the help path provider, or a web
 * guide URL picked by the application type. Both ways hand a shell-executed ProcessStartInfo to
 * the injected process starter and return its result. Before launching, the local file is checked
 * through the file service; if it is missing, a localized message box is shown and no process is
 * started.
 */
using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Platform.Application;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.HelpPresenter;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Diagnostics;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.UI.Commands;

[Component]
sealed public class HelpPresenter : IHelpPresenter
{
    private readonly IHelpPathProvider _helpPathProvider;
    private readonly IProcessStarter _processStarter;
    private readonly IMessageBox _messageBox;
    private readonly IFileService _fileService;

    private readonly IApplicationInformation _applicationInformation;

    public HelpPresenter(IHelpPathProvider helpPathProvider, 
                         IMessageBox messageBox, 
                         IProcessStarter processStarter, 
                         IFileService fileService, 
                         IApplicationInformation applicationInformation)
    {
        // Each dependency is checked before any field is assigned, so a failed check leaves no
        // partly built presenter.
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(helpPathProvider, nameof(helpPathProvider));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(processStarter, nameof(processStarter));
        Guard.ThrowIf.Argument.IsNull(fileService, nameof(fileService));

        _messageBox = messageBox;
        _processStarter = processStarter;
        _fileService = fileService;

        _applicationInformation = applicationInformation;
        _helpPathProvider = helpPathProvider;
    }

    /// <summary>
    /// Returns false and shows a localized warning naming the path when the help file is missing;
    /// otherwise opens it with the shell's default handler.
    /// </summary>
    public bool ShowOfflineHelp()
    {
        string path = _helpPathProvider.GetPath();
        if(!_fileService.Exists(path))
        {
            // The missing path is passed as format argument 0 to the localized file-not-found
            // template.
            string message = string.Format(LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.WarningMessageFileNotFound), path);
            // The box title is the localized Warning text, with a single OK button and the error
            // icon.
            _messageBox.Show(message, LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Warning), MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }

        // With shell execution and the "open" verb, the file opens in whatever program is
        // registered for its extension.
        var startInfo = new ProcessStartInfo
        {
            UseShellExecute = true,
            Verb = @"open",
            FileName = path
        };

        // The starter's result is returned unchanged, so a failed launch also yields false.
        return _processStarter.Run(startInfo);
    }

    public bool ShowOnlineHelp()
    {
        // A null URL means the application type has no online guide; the method then returns false
        // without any message.
        string? url = this.GetHelpUrl();
        if(url == null)
        {
            return false;
        }

        // UseShellExecute is required so the URL opens in the default browser instead of being run
        // as an executable.
        var startInfo = new ProcessStartInfo
        {
            FileName = url,
            UseShellExecute = true,
        };

        return _processStarter.Run(startInfo);
    }

    /// <summary>
    /// Reads the application type each time it is called, so the URL follows the current
    /// application information.
    /// </summary>
    private string? GetHelpUrl() {
        string? url = null;

        // Application types without a case below fall through and yield null.
        switch(_applicationInformation.ApplicationType) {
            // Six application types each map to a fixed guide URL.
            case ApplicationTypeEnum.ASUFile:
                url = "https://docs.example/articles/bim-electrical-user-guide";

                break;
            case ApplicationTypeEnum.SKSFile:
                url = "https://docs.example/articles/bim-cabling-user-guide";

                break;
            case ApplicationTypeEnum.OPSFile:
                url = "https://docs.example/articles/bim-fire-alarm-user-guide";

                break;
            case ApplicationTypeEnum.VKFile:
                url = "https://docs.example/articles/bim-water-user-guide";

                break;
            case ApplicationTypeEnum.OtoplenieFile:
                url = "https://docs.example/articles/bim-heating-user-guide";

                break;
            case ApplicationTypeEnum.EOMFile:
                url = "https://docs.example/articles/bim-automation-user-guide";

                break;
        }

        return url;
    }
}
