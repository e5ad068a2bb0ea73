using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Tools
{
	/// <summary>
	/// Adds a system element of the typical structure under a building, a system or a subsystem.
	/// </summary>
	public static class AddElementTool
	{
		/// <summary>
		/// Runs the tool.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="args">The arguments the model gave, the kind, the parent, the title and the code.</param>
		/// <returns>The full number the project assigns to the new element.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the kind is unknown, the parent is of another model or of the wrong kind, the title is
		/// blank, or the code is taken.
		/// </exception>
		public static AddElementResult Run(AssistantContext context, AddElementArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(args, nameof(args));

			var model = context.Model;
			var kind = ElementKindNames.Parse(ToolArgs.Required(args.Kind, "kind"));
			// A blank parent places the element at the project level; CanPlace below then decides
			// whether the kind may stand there.
			var parent = string.IsNullOrWhiteSpace(args.Parent) ? null : ElementNumbers.Find(model, args.Parent);

			if (!kind.CanPlace(parent?.Kind)) {
				throw new ToolFailure("invalid_argument",
					"A " + ElementKindNames.ToolName(kind) + " element cannot stand under " + Where(model, parent),
					KindsUnder(parent));
			}

			// The title is checked after placement, so a bad kind and placement is reported before
			// a blank title.
			if (string.IsNullOrWhiteSpace(args.Title)) {
				throw new ToolFailure("invalid_argument", "The title is empty");
			}

			var code = args.Code?.Trim();
			var siblings = model.Systems.ChildrenOf(parent);

			// Codes are compared only among the new element's siblings, trimmed and ignoring case,
			// so the same code may repeat under another parent.
			if (!string.IsNullOrEmpty(code) && siblings.Any(sibling =>
				string.Equals(sibling.Code, code, System.StringComparison.CurrentCultureIgnoreCase))) {
				throw new ToolFailure("refused",
					"Code '" + code + "' is taken under " + Where(model, parent),
					[.. siblings.Select(sibling => sibling.Code)]);
			}

			// The element is created only after every check has passed, so a refusal leaves the
			// project unchanged.
			var created = model.Systems.AddElement(kind, parent);
			model.Systems.SetTitle(created, args.Title);

			// Without a code the element keeps whatever code the project gives it on creation.
			if (!string.IsNullOrEmpty(code)) {
				model.Systems.SetCode(created, code);
			}

			return new(model.Systems.FullNumber(created));
		}

		/// <summary>
		/// The place a refusal names, the parent or the project.
		/// </summary>
		/// <param name="model">The model the number is read from, read only.</param>
		/// <param name="parent">The parent the element is asked for under, empty for the project.</param>
		/// <returns>The full number of the parent, or the project.</returns>
		private static string Where(AsuProjectModel model, DbAsuSystemElement parent)
		{
			return parent is { } resolved ? model.Systems.FullNumber(resolved) : "the project";
		}

		/// <summary>
		/// The element kinds a placement under a parent accepts, the tool names a refusal hands in order.
		/// </summary>
		/// <param name="parent">The parent the element is asked for under, empty for the project.</param>
		/// <returns>The tool names of the kinds that stand under the parent, in declaration order.</returns>
		private static ImmutableArray<string> KindsUnder(DbAsuSystemElement parent)
		{
			return [.. Enum.GetValues<SystemElementKind>()
				.Where(kind => kind.CanPlace(parent?.Kind))
				.Select(kind => ElementKindNames.ToolName(kind)).Distinct()];
		}
	}
}
