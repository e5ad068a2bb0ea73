/*
 * A toolbar UI command that, when invoked, asks the injected canal property page provider to show
 * its property page. The stored provider is the only state the command keeps.
 */
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.WireCommon.Canals.Canal;
using Prisarix.Platform.FormExtension;

namespace Prisarix.ObjectLib.WireCommon.CadCommands;

[CadCommand]
public sealed class ShowCanalsPropertiesCadCommand : ICadCommand
{
    private readonly IScsCanalPropertyPageProvider _propertyPageProvider;

    public ShowCanalsPropertiesCadCommand(
        ICadOpenService cadOpenService,
        IDialogStack dialogStack,
        IScsCanalPropertyPageProvider propertyPageProvider
    )
    {
        // A null provider fails when the command is built, not on the first Invoke call.
        Guard.ThrowIf.Argument.IsNull(propertyPageProvider, nameof(propertyPageProvider));

        _propertyPageProvider = propertyPageProvider;
    }
    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_SHOW_CANAL_PROPERTIES";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Ui;

    public void Invoke()
    {
        _propertyPageProvider.ShowPropertyPage();
    }
}
