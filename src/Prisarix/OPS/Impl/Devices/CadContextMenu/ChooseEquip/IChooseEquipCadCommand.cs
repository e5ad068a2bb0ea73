using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu.ChooseEquip;

/// <summary>
/// Context menu command that opens the equipment choice for the selected device; the builder receives it through this interface.
/// </summary>
public interface IChooseEquipCadCommand : ICadCommand
{
}
