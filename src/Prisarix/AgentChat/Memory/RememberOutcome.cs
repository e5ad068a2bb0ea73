/*
 * Result pair: whether something was saved, plus a length.
 */
namespace Prisarix.AgentChat.Memory;

internal sealed record RememberOutcome(bool IsSaved, int Length);
