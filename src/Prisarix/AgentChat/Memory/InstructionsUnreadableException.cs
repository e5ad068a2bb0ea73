using System;

namespace Prisarix.AgentChat.Memory;

/// <summary>Signals that a remembered-instructions file cannot be read from disk (permissions, a locked share).</summary>
/// <remarks>
/// It isolates just the memory read from the rest of building the conversation's instructions, which do not depend
/// on the filesystem.
/// </remarks>
internal sealed class InstructionsUnreadableException : Exception
{
    /// <summary>
    /// The message and the inner exception are both required, so a caller always keeps the original
    /// IOException or UnauthorizedAccessException.
    /// </summary>
    public InstructionsUnreadableException(string message, Exception inner) : base(message, inner)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(inner);
    }
}
