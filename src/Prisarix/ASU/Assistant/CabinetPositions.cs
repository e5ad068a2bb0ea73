namespace Prisarix.ASU.Assistant {

	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Prisarix.ASU.Core.ProjectModel;
	using Prisarix.CAE.AiBridge.Contract;
	using Prisarix.ObjectLib.ASU.Db.Project;
	using static System.Collections.Immutable.ImmutableArray;

	/// <summary>
	/// The lookup of the cabinets of a project by the position names the AI agent writes
	/// </summary>
	public static class CabinetPositions {

		#region Constants

		/// <summary> The most cabinet positions a failure names for a user to give over </summary>
		private const int MaxHints = 20;

		#endregion
		#region API

		/// <summary>
		/// The cabinet a tool call gives <paramref name="position"/> for, the one
		/// cabinet with the position
		/// </summary>
		/// <exception cref="ToolFailure"> When no cabinet or several cabinets have the position </exception>
		public static DbAsuCabinet Find(AsuProjectModel model, string position) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(position);

			string wanted = position.Trim();

			// Case is ignored under the current culture and spaces at either end are trimmed, so
			// the match can differ between cultures.
			ImmutableArray<DbAsuCabinet> matching = Matching(model, wanted);

			switch (matching.Length) {
				// Hints are the first MaxHints cabinet positions in model order, not the positions
				// closest to the wanted text.
				case 0: throw new ToolFailure(
					"not_found",
					$"No cabinet has position '{wanted}': get_project gives the positions",
					model.Cabinets.All().Select(cabinet => cabinet.Position).Take(MaxHints).ToImmutableArray());
				case 1: return matching[0];
				// Every match is listed with no MaxHints limit. Each is qualified by the element
				// it stands under, so cabinets sharing a position can be told apart.
				default: throw new ToolFailure(
					"ambiguous",
					$"Several cabinets have position '{wanted}'",
					matching
						.Select(cabinet => cabinet.Element is { } element
							? $"{cabinet.Position} in {model.Systems.FullNumber(element)}"
							: cabinet.Position)
						.ToImmutableArray());
			}
		}

		/// <summary>
		/// The cabinets of <paramref name="model"/> with the position, whichever the spacing
		/// or the case a source wrote it in
		/// </summary>
		public static ImmutableArray<DbAsuCabinet> Matching(AsuProjectModel model, string position) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(position);

			string wanted = position.Trim();

			return model.Cabinets
				.All()
				.Where(cabinet => string.Equals(cabinet.Position.Trim(), wanted, StringComparison.CurrentCultureIgnoreCase))
				.ToImmutableArray();
		}

		#endregion
	}
}
