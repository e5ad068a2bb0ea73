using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant
{
	/// <summary>
	/// The territorial blocks of the project, named for the errors of the tools that use them.
	/// </summary>
	internal static class TerritorialBlocks
	{
		/// <summary>
		/// The number of buildings a refusal names, to keep it short on a project with many.
		/// </summary>
		private const int MaxHints = 20;

		/// <summary>
		/// The territorial block of a number, refused when the number belongs to another kind.
		/// </summary>
		/// <param name="model">The model the number is found in, read only.</param>
		/// <param name="number">The full number of the block, as read.</param>
		/// <param name="why">Why the number must be a territorial block, as told to the model.</param>
		/// <returns>The territorial block.</returns>
		/// <exception cref="ToolFailure">Thrown when the number is not held, or names another kind.</exception>
		public static DbAsuSystemElement Find(AsuProjectModel model, string number, string why)
		{
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));
			Guard.ThrowIf.Argument.IsNull(number, nameof(number));
			Guard.ThrowIf.Argument.IsNull(why, nameof(why));

			// An unknown number is refused inside the lookup, so the kind check below only sees
			// elements the model holds.
			var element = ElementNumbers.Find(model, number);

			// Kind is decided by membership among the buildings, compared by database id, not by
			// the element's own kind field.
			if (!model.Territories.Buildings().Any(building => building.DbId == element.DbId)) {
				throw new ToolFailure("invalid_argument",
					model.Systems.FullNumber(element) + " is no territorial block: " + why,
					Hints(model));
			}

			return element;
		}

		/// <summary>
		/// Some territorial-block numbers of the project the number can be got by, to the tool's arguments.
		/// </summary>
		/// <param name="model">The model the numbers are read from, read only.</param>
		/// <returns>Some territorial-block numbers of the project, in the order of the tree.</returns>
		public static ImmutableArray<string> Hints(AsuProjectModel model)
		{
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));

			// Only the first MaxHints buildings are named, so on a project with 50 buildings the
			// refusal lists 20.
			return [.. model.Territories.Buildings()
				.Take(MaxHints)
				.Select(building => ElementNumbers.Titled(model, building))];
		}
	}
}
