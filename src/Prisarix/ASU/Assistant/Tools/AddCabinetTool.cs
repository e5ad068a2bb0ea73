using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools
{
	/// <summary>
	/// Adds a cabinet to a building.
	/// </summary>
	public static class AddCabinetTool
	{
		/// <summary>
		/// Runs the tool.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="args">The arguments the model gave, the element and the optional position.</param>
		/// <returns>The address the new cabinet has in the project, the position won by the numbering.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the element is of another model, or when the position is taken by another cabinet.
		/// </exception>
		public static AddCabinetResult Run(AssistantContext context, AddCabinetArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(args, nameof(args));

			var model = context.Model;
			var building = ElementNumbers.Find(model,
				ToolArgs.Required(args.Element, "element"));
			// The cabinet is added before the position is tried, because the position can only be
			// set on an existing cabinet.
			var cabinet = model.Cabinets.Add(building);

			// A blank position keeps the one the numbering assigned; SetPosition returns false
			// when another cabinet holds the position.
			if (string.IsNullOrWhiteSpace(args.Position) || model.Cabinets.SetPosition(cabinet, args.Position)) {
				return new(cabinet.Position);
			}

			// The new cabinet is deleted again so a refused call leaves no stray cabinet behind.
			model.Cabinets.Delete(cabinet);

			throw new ToolFailure("refused",
				"Position '" + args.Position.Trim() + "' is taken by another cabinet",
				[.. model.Cabinets.All().Select(other => other.Position)]);
		}
	}
}
