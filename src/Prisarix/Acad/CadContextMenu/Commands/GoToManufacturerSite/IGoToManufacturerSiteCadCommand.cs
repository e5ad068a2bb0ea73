using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.GoToManufacturerSite;

/// <summary>
/// Opens the manufacturer's site of the selected object's equipment.
/// </summary>
public interface IGoToManufacturerSiteCadCommand : ICadCommand
{
}
