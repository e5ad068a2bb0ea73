using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant
{
	/// <summary>
	/// The specification of a project, found for a system element or for the project.
	/// </summary>
	public static class SpecificationDocuments
	{
		/// <summary>
		/// The specification of a project, found by the extras port.
		/// </summary>
		/// <param name="extras">The extras port the specification is asked from, untranslated.</param>
		/// <param name="model">The model the number is found in, read only.</param>
		/// <param name="element">The number of the system element the attachment is added to, blank for the project.</param>
		/// <returns>The specification of the project.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the number is not held, or the project has no specification.
		/// </exception>
		public static SpecificationDocument Find(ISpecificationExtras extras, AsuProjectModel model, string element)
		{
			Guard.ThrowIf.Argument.IsNull(extras, nameof(extras));
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));

			// A blank or whitespace number asks for the project's own specification; any other
			// number must resolve to an element, or the lookup refuses before the extras port is
			// asked.
			var parent = string.IsNullOrWhiteSpace(element) ? null : ElementNumbers.Find(model, element);

			// A null answer from the port means no specification is in the tree, which is a
			// refusal to the model rather than an error.
			return extras.DocumentOf(model, parent)
				?? throw new ToolFailure("refused", "The project has no specification: the user adds one to the project tree in evviVel");
		}
	}
}
