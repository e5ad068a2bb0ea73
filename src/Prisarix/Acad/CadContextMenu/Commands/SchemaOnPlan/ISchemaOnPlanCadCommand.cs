using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan
{
	/// <summary>
	/// Places the schema of the selected object on the plan.
	/// </summary>
	public interface ISchemaOnPlanCadCommand : ICadCommand
	{
	}
}
