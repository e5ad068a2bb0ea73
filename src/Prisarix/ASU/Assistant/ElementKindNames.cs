namespace Prisarix.ASU.Assistant {

	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Prisarix.CAE.AiBridge.Contract;
	using Prisarix.Collections.WriteProtected.Constant.Dictionary;
	using Prisarix.ObjectLib.ASU.Db.Project;
	using static System.Collections.Immutable.ImmutableArray;

	/// <summary>
	/// What the tool calls of an assistant name an element kind:
	/// the <see cref="SystemElementKind"/> names
	/// </summary>
	public static partial class ElementKindNames {

		#region Entities

		/// <summary> The tool name of each <see cref="SystemElementKind"/> </summary>
		private static readonly ConstantDictionary<SystemElementKind, string> Names = ConstantDictionary.Create(
			(SystemElementKind.System, "system"),
			(SystemElementKind.Territorial, "territorial"),
			(SystemElementKind.Functional, "functional"));

		/// <summary> <see cref="SystemElementKind"/> names <see cref="Parse"/> accepts </summary>
		private static ImmutableArray<string> All { get; } = Enum.GetValues<SystemElementKind>()
			.Select(kind => ToolName(kind))
			.Distinct()
			.ToImmutableArray();

		#endregion
		#region API

		/// <summary> The kind a tool call names </summary>
		/// <exception cref="ToolFailure"> When no kind has the name </exception>
		public static SystemElementKind Parse(string name) {

			// The name is trimmed and compared without case, so " System " gives the same kind as
			// "system".
			Guard.ThrowIf.Argument.IsNull(name);

			foreach (SystemElementKind kind in Enum.GetValues<SystemElementKind>()) {
				if (string.Equals(ToolName(kind), name.Trim(), StringComparison.OrdinalIgnoreCase)) return kind;
			}

			// The failure lists every accepted name, so a call can retry with one of them.
			throw new ToolFailure("invalid_argument", $"Unknown element kind '{name}'", All);
		}

		#endregion
	}
}
