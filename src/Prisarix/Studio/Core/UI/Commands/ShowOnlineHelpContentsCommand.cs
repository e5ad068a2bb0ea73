/*
 * A studio command that opens the online help through the injected help presenter. It uses the
 * same RU-only visibility rule as ShowHelpContentsCommand, so both help entries appear together
 * and replace the update check.
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Core.UI.Commands;

public sealed class ShowOnlineHelpContentsCommand : StudioCommand
{
    private readonly IGlobVarsService _globVarsService;
    private readonly Prisarix.Studio.HelpPresenter.IHelpPresenter _helpPresenter;

    public ShowOnlineHelpContentsCommand(IGlobVarsService globVarsService,Prisarix.Studio.HelpPresenter.IHelpPresenter helpPresenter, IMessageBox messageBox) 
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
        _helpPresenter.ShowOnlineHelp();
    }
}
