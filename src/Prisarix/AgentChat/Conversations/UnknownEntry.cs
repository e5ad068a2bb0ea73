using System;
using System.Buffers;
using System.Collections.Immutable;
using System.Text.Json;
using Prisarix.Common.Guard;
namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// A journal entry whose type this version does not know.
/// </summary>
/// <remarks>
/// Entries of this type are produced when a conversation journal of a newer chat version containing a journal entry
/// whose type is unknown to this version is read. Such an entry is discarded by reading it since such an entry is
/// harmless.
/// </remarks>
internal sealed record UnknownEntry : JournalEntry
{
	/// <summary>
	/// Keeps the ordinal exactly as read so it can be reported through Type, for example in the
	/// WriteTo exception message.
	/// </summary>
	private readonly string type;

	/// <summary>
	/// Initializes a new instance of the <see cref="UnknownEntry"/> class.
	/// </summary>
	/// <param name="type">The JSON ordinal of the unknown journal entry type.</param>
	/// <exception cref="ArgumentNullException"><paramref name="type"/> is <see langword="null"/>.</exception>
	public UnknownEntry(string type)
	{
		// A null ordinal is rejected because Type must never return null.
		ThrowIf.Argument.IsNull(type);
		this.type = type;
	}
	/// <summary>
	/// Accepts the specified visitor. Never called since an unknown journal entry is discarded when it is read from a
	/// conversation journal.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	public override void Accept(IJournalEntryVisitor visitor) { }
	/// <summary>
	/// Gets the JSON ordinal of this entry.
	/// </summary>
	internal override string Type => type;
	/// <summary>
	/// Gets the length of this entry in the model's conversation history. Zero since this entry has no content.
	/// </summary>
	internal override int ModelLength => 0;
	/// <summary>
	/// Adds nothing to the specified transcript since an unknown journal entry is discarded when it is read from a
	/// conversation journal.
	/// </summary>
	/// <param name="transcript">The transcript.</param>
	internal override void WriteTranscript(System.Text.StringBuilder transcript) { }
	/// <summary>
	/// Never called since an unknown journal entry is discarded when it is read from a conversation journal.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <exception cref="InvalidOperationException">Always thrown - an unknown entry is never written.</exception>
	internal override void WriteTo(Utf8JsonWriter writer) =>
		throw new InvalidOperationException($"The journal entry '{Type}' of a newer chat version is never written.");
	/// <summary>
	/// Adds nothing to the specified projection builder since an unknown journal entry is discarded when it is read
	/// from a conversation journal.
	/// </summary>
	/// <param name="builder">The projection builder.</param>
	internal override void AddTo(ProjectionBuilder builder) { }
}
