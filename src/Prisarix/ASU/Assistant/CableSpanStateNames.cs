namespace Prisarix.ASU.Assistant {

	using System;
	using Prisarix.ASU.Core.ProjectModel.Cables;

	/// <summary>The tool name of <see cref="CableSpanState"/> members</summary>
	public static class CableSpanStateNames {

		#region API

		/// <summary>
		/// The name of the state as a tool output writes it
		/// </summary>
		/// <param name="state"> The state of a span </param>
		public static string Name(this CableSpanState state) => state switch {
			CableSpanState.NotCounted => "not_counted",
			CableSpanState.ManualOnly => "manual_only",
			CableSpanState.Estimated => "estimated",
			CableSpanState.Routed => "routed",
			CableSpanState.NotPlaced => "not_placed",
			CableSpanState.NoTraces => "no_traces",
			CableSpanState.NotJoined => "not_joined",
			CableSpanState.NoPath => "no_path",
			_ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
		};

		#endregion
	}
}
