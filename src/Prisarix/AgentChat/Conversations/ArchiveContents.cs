/*
 * Immutable record that holds a count and a byte total, with value equality and no range checks on
 * either.
 */
namespace Prisarix.AgentChat.Conversations;

internal sealed record ArchiveContents(int Count, long Bytes);
