using Prisarix.CAE.AiBridge.Contract;
using System;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
/// The confirmation every connection of the bridge wants: already granted, and the timeout left to
/// answer under the same deadline the relay waits for.
/// </summary>
public static class CallConfirmation
{
	/// <summary>
	/// The time left for answering before the call is over: earlier than <paramref name="deadline"/> by
	/// the margin, to pass the answer back before the request times out.
	/// </summary>
	public static TimeSpan? TimeToAnswer(DateTimeOffset deadline, DateTimeOffset now)
	{
		// With the five-second margin, a deadline 30 seconds away leaves 25 seconds to answer.
		TimeSpan rest = deadline - Margin - now;

		// Null rather than zero or a negative span, so callers must treat "no time left" as its
		// own case.
		return rest > TimeSpan.Zero ? rest : null;
	}

	/// <summary>
	/// Leaves the room for answering, before the request times out in the relay.
	/// </summary>
	private static readonly TimeSpan Margin = TimeSpan.FromSeconds(5);

	/// <summary>
	/// The granted confirmation.
	/// </summary>
	public static ICallConfirmation Granted { get; } = new GrantedConfirmation();

	/// <summary>
	/// The confirmation already granted.
	/// </summary>
	private sealed class GrantedConfirmation : ICallConfirmation
	{
		/// <summary>
		/// Every call is confirmed, whatever the request holds.
		/// </summary>
		public bool Confirm(BridgeRequest call) => true;
	}
}
