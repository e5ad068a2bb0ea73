/*
 * A studio command that opens the offline help through the injected help presenter. It is visible
 * only when the product language is RU, which is exactly when CheckUpdatesCommand is hidden; it
 * keeps the enablement it inherits.
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Core.UI.Commands;

sealed public class ShowHelpContentsCommand : StudioCommand
{
    private readonly IGlobVarsService _globVarsService;
    private readonly Prisarix.Studio.HelpPresenter.IHelpPresenter _helpPresenter;

    public ShowHelpContentsCommand(IGlobVarsService globVarsService,Prisarix.Studio.HelpPresenter.IHelpPresenter helpPresenter, IMessageBox messageBox) 
        : base(messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(helpPresenter,nameof(helpPresenter));
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        _globVarsService = globVarsService;
        _helpPresenter = helpPresenter;
    }

    public override bool IsVisible => _globVarsService.Language == ProductLanguage.RU;

    public override void Do()
    {
        _helpPresenter.ShowOfflineHelp();
    }
}
