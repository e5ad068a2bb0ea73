namespace Prisarix.ASU.Assistant {

	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Prisarix.ASU.Core.ProjectModel;
	using Prisarix.CAE.AiBridge.Contract;
	using Prisarix.ObjectLib.ASU.Db.Project;
	using static System.Collections.Immutable.ImmutableArray;

	/// <summary>
	/// The lookup of the elements of the systems breakdown structure of a project by the
	/// hierarchical numbers the AI agent writes them with
	/// </summary>
	public static class ElementNumbers {

		#region Constants

		/// <summary> The most numbers a failure names for a user to give over </summary>
		private const int MaxHints = 20;

		#endregion
		#region API

		/// <summary>
		/// The element of <paramref name="model"/> a tool call gives
		/// <paramref name="number"/> for, the element with the hierarchical
		/// number, whichever the case the number was written in
		/// </summary>
		/// <exception cref="ToolFailure"> When no element or several elements have the number </exception>
		public static DbAsuSystemElement Find(AsuProjectModel model, string number) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(number);

			string wanted = number.Trim();

			// Built once per call and walked in depth-first order, so hints list parents before
			// their children.
			ImmutableArray<DbAsuSystemElement> elements = All(model);

			ImmutableArray<DbAsuSystemElement> matching = Numbered(model, elements, wanted);

			// A number may come back with its title, like "1.2 (Pumps)". The part before " (" is
			// tried only when the whole text matched nothing.
			int qualifier = wanted.IndexOf(" (", StringComparison.Ordinal);

			if (matching.IsEmpty && qualifier > 0) matching = Numbered(model, elements, wanted[..qualifier]);

			switch (matching.Length) {
				// The message points out when the text is a cabinet position or node name, since
				// callers may pass those for an element.
				case 0: throw new ToolFailure(
					"not_found",
					$"No element has number '{wanted}'{OtherThing(model, wanted)}: get_project gives the numbers",
					Hints(model, elements, wanted));
				case 1: return matching[0];
				default: throw new ToolFailure(
					"ambiguous",
					$"Several elements have number '{wanted}'",
					matching.Select(element => element.Title).ToImmutableArray());
			}
		}

		/// <summary> Every element of <paramref name="model"/>, parents before children </summary>
		private static ImmutableArray<DbAsuSystemElement> All(AsuProjectModel model) {

			ImmutableArray<DbAsuSystemElement>.Builder all = ImmutableArray.CreateBuilder<DbAsuSystemElement>();

			Add(model, null, all);

			return all.ToImmutable();
		}

		/// <summary> The children of <paramref name="parent"/> and of them in turn into <paramref name="all"/> </summary>
		private static void Add(AsuProjectModel model, DbAsuSystemElement? parent, ImmutableArray<DbAsuSystemElement>.Builder all) {

			// Starting from a null parent gives the top-level elements.
			foreach (DbAsuSystemElement element in model.Systems.ChildrenOf(parent)) {
				all.Add(element);

				Add(model, element, all);
			}
		}

		/// <summary> The elements of <paramref name="elements"/> with the hierarchical number </summary>
		private static ImmutableArray<DbAsuSystemElement> Numbered(AsuProjectModel model, ImmutableArray<DbAsuSystemElement> elements, string number) =>
			elements
				.Where(element => string.Equals(
					model.Systems.FullNumber(element),
					number,
					StringComparison.CurrentCultureIgnoreCase))
				.ToImmutableArray();

		/// <summary>
		/// The hierarchical number of <paramref name="element"/>, <b>null</b> for none <br />
		/// The same form the element is found by
		/// </summary>
		public static string? NumberOf(AsuProjectModel model, DbAsuSystemElement? element) {

			Guard.ThrowIf.Argument.IsNull(model);

			return element is null ? null : model.Systems.FullNumber(element);
		}

		/// <summary>
		/// The hint for a call that listed the objects of <paramref name="element"/> and found none:
		/// to give an element, or a smaller part of <paramref name="element"/>, <b>null</b> where
		/// the element has no parts
		/// </summary>
		public static string? SmallerPartHint(AsuProjectModel model, DbAsuSystemElement? element) {

			Guard.ThrowIf.Argument.IsNull(model);

			// A null element means the whole project was listed, so the hint asks for an element
			// instead.
			if (element is null) return "give element to list those of a part";

			return model.Systems.ChildrenOf(element).IsEmpty
				? null
				: $"give an element under {model.Systems.FullNumber(element)} to list those of a smaller part";
		}

		/// <summary>
		/// The number of <paramref name="element"/>, with the title of it after it where it has one
		/// </summary>
		public static string Titled(AsuProjectModel model, DbAsuSystemElement element) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(element);

			string number = model.Systems.FullNumber(element);

			string title = element.Title.Trim();

			return title.Length == 0 ? number : $"{number} ({title})";
		}

		/// <summary>
		/// What of another kind than a system element stands under <paramref name="wanted"/>: a
		/// cabinet or a node given for an element
		/// </summary>
		private static string OtherThing(AsuProjectModel model, string wanted) {

			if (!CabinetPositions.Matching(model, wanted).IsEmpty) return $"; '{wanted}' is a cabinet";

			if (!NodeNames.Matching(model, wanted).IsEmpty) return $"; '{wanted}' is a node";

			return string.Empty;
		}

		/// <summary>
		/// The elements to offer in place of <paramref name="wanted"/>: those under the deepest
		/// level of the number that holds any, all of them where none does, up to
		/// <see cref="MaxHints"/>
		/// </summary>
		private static ImmutableArray<string> Hints(
			AsuProjectModel model, ImmutableArray<DbAsuSystemElement> elements, string wanted) {

			ImmutableArray<DbAsuSystemElement> pool = elements;

			// Walks dots from the right. For "1.2.7", elements starting "1.2." are tried first,
			// then "1.". The first level holding any becomes the pool.
			for (int cut = wanted.LastIndexOf('.'); cut > 0; cut = wanted.LastIndexOf('.', cut - 1)) {

				string prefix = $"{wanted.Substring(0, cut)}.";

				ImmutableArray<DbAsuSystemElement> level = elements
					.Where(element => model.Systems.FullNumber(element).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
					.ToImmutableArray();

				// An empty level falls back to a shorter prefix; when every level is empty, the
				// pool stays all elements.
				if (level.IsEmpty) continue;

				pool = level;

				break;
			}

			return Candidates(model, pool);
		}

		/// <summary>
		/// The names to offer a user in place of <paramref name="elements"/>, each of them with the
		/// number before the title, up to <see cref="MaxHints"/>
		/// </summary>
		public static ImmutableArray<string> Candidates(AsuProjectModel model, ImmutableArray<DbAsuSystemElement> elements) {

			Guard.ThrowIf.Argument.IsNull(model);

			// Takes the first MaxHints in the order given, with no ranking by closeness.
			return elements.Take(MaxHints).Select(element => Titled(model, element)).ToImmutableArray();
		}

		#endregion
	}
}
