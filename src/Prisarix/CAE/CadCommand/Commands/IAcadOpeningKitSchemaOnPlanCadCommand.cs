using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
/// The schema-on-plan command of opening kits, through which its context menu builder receives it.
/// </summary>
public interface IAcadOpeningKitSchemaOnPlanCadCommand : ISchemaOnPlanCadCommand
{
}
