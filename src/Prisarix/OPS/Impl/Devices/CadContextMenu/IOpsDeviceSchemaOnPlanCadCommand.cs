using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu;

/// <summary>
/// Context menu command that draws the schema of the selected device on the plan.
/// </summary>
public interface IOpsDeviceSchemaOnPlanCadCommand : ICadCommand, ISchemaOnPlanCadCommand
{
}
