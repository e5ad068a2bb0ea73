/*
 * A context-menu command that starts an equipment order for the selected CAD object. Invoke reads
 * the selection from the open-document service and throws if the selection is null. It returns
 * quietly when the selection is empty, and otherwise passes only the first object's AcId to the
 * order service. Any further selected objects are ignored.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using JetBrains.Annotations;
using System.Linq;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu.ChooseEquip;

[CadCommand]
public sealed class ChooseEquipCadCommand : IChooseEquipCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IOpsCreateEquipOrder _opsCreateEquipOrder;

    public ChooseEquipCadCommand(
        [NotNull] IOpsCreateEquipOrder opsCreateEquipOrder,
        [NotNull] ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(opsCreateEquipOrder);
        _opsCreateEquipOrder = opsCreateEquipOrder;
        _openService = openService;
    }

    public string Group => "CONTEX_MENU_COMMANDS";

    public string Name => "CHOOSE_EQUIP";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.IndependentMenu;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);
        var firstObj = objects.FirstOrDefault();
        if (firstObj == null)
        {
            return;
        }
        _opsCreateEquipOrder.CreateEquipOrder(firstObj.AcId);
    }
}
