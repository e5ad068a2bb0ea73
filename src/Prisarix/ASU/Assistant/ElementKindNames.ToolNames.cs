namespace Prisarix.ASU.Assistant {

	using Prisarix.ObjectLib.ASU.Db.Project;

	public static partial class ElementKindNames {

		/// <summary> The name a tool call gives <paramref name="kind"/> </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"> When the kind has no tool name </exception>
		public static string ToolName(SystemElementKind kind)
			=> Names.TryGetValue(kind, out var name) ? name : throw new System.ArgumentOutOfRangeException(nameof(kind), kind, null);
	}
}
