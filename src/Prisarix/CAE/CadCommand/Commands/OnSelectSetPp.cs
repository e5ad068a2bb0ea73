/*
 * A UI-type CAD command that opens the selection property page wizard of the injected CAE
 * selection service, for choosing an object and setting its properties.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module.SelectionPropPageService;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Выбор и установка свойств объекта.
/// </summary>
[CadCommand]
public sealed class OnSelectSetPp : ICadCommand
{
    private readonly ICaeSelectionPropPageService _caeSelectionPropPageService;

    public OnSelectSetPp(ICaeSelectionPropPageService caeSelectionPropPageService) =>
        _caeSelectionPropPageService = caeSelectionPropPageService;

    public string Group => "CW_CAE_TOOLBAR_CMDS";

    /// <summary>
    /// Unlike most commands here, the name carries a CAE prefix and the group is the CAE toolbar.
    /// </summary>
    public string Name => "CAE_SELECT_SET_PROPPAGE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke() => _caeSelectionPropPageService.ShowWizard();
}
