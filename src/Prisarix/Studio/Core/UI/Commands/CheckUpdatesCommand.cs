/*
 * A studio command that starts an update check through the injected checker. It is always enabled
 * and is shown only when the product language is not RU, the reverse of the two help commands.
 */
using Prisarix.Acad;
using Prisarix.Platform.Application;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Studio.Core.UI.Commands;

sealed public class CheckUpdatesCommand : StudioCommand
{
    private readonly IUpdateChecker _updateChecker;
    private readonly IGlobVarsService _globVarsService;

    public CheckUpdatesCommand(IMessageBox messageBox, IUpdateChecker updateChecker, IGlobVarsService globVarsService)
        : base(messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        Guard.ThrowIf.Argument.IsNull(updateChecker, nameof(updateChecker));
        _updateChecker = updateChecker;
        _globVarsService = globVarsService;
    }

    /// <summary>
    /// The language is read from the service each time visibility is queried, not cached.
    /// </summary>
    public override bool IsVisible => _globVarsService.Language != ProductLanguage.RU;

    public override bool Enabled => true;

    public override void Do()
    {
        _updateChecker.CheckUpdates(false);
    }
}
