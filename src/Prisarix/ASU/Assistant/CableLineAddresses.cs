namespace Prisarix.ASU.Assistant {

	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Prisarix.ASU.Core.ProjectModel.Cables;
	using Prisarix.CAE.AiBridge.Contract;
	using static System.Collections.Immutable.ImmutableArray;

	/// <summary>
	/// The lookup of the lines of a project by the markings the AI agent reads off a project
	/// </summary>
	public static class CableLineAddresses {

		#region API

		/// <summary>
		/// The line a tool call gives <paramref name="marking"/> for, the line with the marking of
		/// the head
		/// </summary>
		/// <exception cref="ToolFailure"> When no line or several lines have the marking </exception>
		public static CableLine Find(ImmutableArray<CableLine> lines, string marking) {

			Guard.ThrowIf.Argument.IsNull(marking);

			string wanted = marking.Trim();

			// Only the marking of the head of a line counts. An empty lines array ends in
			// not_found.
			ImmutableArray<CableLine> matching =
				lines
					.Where(line => string.Equals(line.Head.Marking.Trim(), wanted, StringComparison.CurrentCultureIgnoreCase))
					.ToImmutableArray();

			switch (matching.Length) {
				case 0: throw new ToolFailure(
					"not_found",
					$"No line is marked '{wanted}': get_cables gives the markings",
					NameHints.OfStem(lines.Select(line => line.Head.Marking).ToImmutableArray(), wanted));
				case 1: return matching[0];
				// Ambiguous matches are shown by head title, because their markings are the same.
				default: throw new ToolFailure(
					"ambiguous",
					$"Several lines are marked '{wanted}'",
					matching.Select(line => line.Head.Title).ToImmutableArray());
			}
		}

		#endregion
	}
}
