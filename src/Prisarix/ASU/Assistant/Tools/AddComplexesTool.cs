using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools
{
	/// <summary>
	/// Adds instances of a project complex to a system element, renamed to the instances.
	/// </summary>
	public static class AddComplexesTool
	{
		/// <summary>
		/// Runs the tool.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="args">The arguments the model gave, the element, the complex, the count and the names, untranslated.</param>
		/// <returns>The names the instances have in the project, in the order of the inputs.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the element is of another model, when the complex is no project complex, when the count or the names are contradictory, or when a name is taken in the project.
		/// </exception>
		public static AddComplexesResult Run(AssistantContext context, AddComplexesArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(args, nameof(args));

			var model = context.Model;
			var element = ToolArgs.Required(args.Element, "element");
			var reference = ToolArgs.Required(args.Complex, "complex");
			// Names are checked before anything is added, so a blank, repeated or taken name
			// refuses the call with the project unchanged.
			var names = NamesOf(model, args);
			// With names, their number is the count and the count argument only has to agree with
			// it.
			var count = names.IsEmpty ? ToolArgs.Count(args.Count) : names.Length;

			var parent = ElementNumbers.Find(model, element);
			var complex = ProjectTemplates.Find(context.Catalog, reference);

			if (names.IsEmpty) {
				return new(model.Nodes.AddNodes(parent, complex, count).Select(node => node.InstanceName).ToImmutableArray());
			}

			var added = ImmutableArray.CreateBuilder<string>(names.Length);

			foreach (var name in names) {
				// Instances are added one at a time so each is renamed right away; instances added
				// before a failing rename stay in the project, which is why the refusal lists
				// them.
				var node = model.Nodes.AddNodes(parent, complex, 1)[0];

				if (!model.Nodes.RenameNode(node, name)) {
					throw new ToolFailure("refused",
						$"The project did not name {node.InstanceName} {name}; the call added {string.Join(", ", added.Append(node.InstanceName))}");
				}

				added.Add(node.InstanceName);
			}

			return new(added.MoveToImmutable());
		}

		/// <summary>
		/// The names the instances are given, normalized and checked.
		/// </summary>
		/// <param name="model">The model the names are checked against, read only.</param>
		/// <param name="args">The arguments the model gave, untranslated.</param>
		/// <returns>The names of the instances, empty when no names are given.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the count and the names do not match, when a name is blank or repeated, or when a name is taken in the project.
		/// </exception>
		private static ImmutableArray<string> NamesOf(AsuProjectModel model, AddComplexesArgs args)
		{
			if (args.Names is not { IsDefaultOrEmpty: false } names) {
				return [];
			}

			// A count of 1 is let through with any number of names, so count 1 with three names
			// adds three instances.
			if (args.Count is not 1 && args.Count != names.Length) {
				throw new ToolFailure("invalid_argument",
					$"{names.Length} names add {names.Length} instances, not {args.Count}: leave count out");
			}

			// Called only for its range check on the number of names; the result is not needed.
			ToolArgs.Count(names.Length);

			var normalized = ImmutableArray.ToImmutableArray(
				names.Select(name => ToolArgs.Optional(name) ?? throw new ToolFailure("invalid_argument", "A name of names is blank")));

			// Repeats are found ignoring case under the current culture, so "Pump" and "pump"
			// count as the same name.
			var repeated = normalized
				.GroupBy(name => name, System.StringComparer.CurrentCultureIgnoreCase)
				.Where(same => same.Count() > 1)
				.Select(same => same.Key)
				.ToImmutableArray();

			if (!repeated.IsEmpty) {
				throw new ToolFailure("invalid_argument",
					"Names repeat: give every instance a name of its own", repeated);
			}

			// Only names already in the project are caught here; a clash between new names was
			// caught above.
			var taken = normalized.Where(name => !NodeNames.Matching(model, name).IsEmpty).ToImmutableArray();

			if (!taken.IsEmpty) {
				throw new ToolFailure("refused",
					"Other nodes have these names already: give names the project has not", taken);
			}

			return normalized;
		}
	}
}
