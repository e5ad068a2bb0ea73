using System;
using System.Collections.Immutable;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Holds what is asked of a provider for one response.
/// </summary>
internal sealed record ModelRequest
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModelRequest"/> class.
    /// </summary>
    /// <param name="system">The instructions that steer the model.</param>
    /// <param name="tools">The tools the model may make use of.</param>
    /// <param name="messages">The conversation so far; the most recent message comes last.</param>
    public ModelRequest(string system, ImmutableArray<ToolDescription> tools, ImmutableArray<ChatMessage> messages)
    {
        // Tools and messages are not checked; a default array is stored as given.
        Guard.ThrowIf.Argument.IsNull(system);

        System = system;
        Tools = tools;
        Messages = messages;
    }

    /// <summary>
    /// Gets the instructions that steer the model.
    /// </summary>
    public string System { get; }

    /// <summary>
    /// Gets the tools the model may make use of.
    /// </summary>
    public ImmutableArray<ToolDescription> Tools { get; }

    /// <summary>
    /// Gets the conversation so far, the most recent message coming last.
    /// </summary>
    public ImmutableArray<ChatMessage> Messages { get; }

    /// <summary>
    /// Gets the identifier of the conversation the request is sent for, so that a provider may
    /// recognize a request which follows upon the previous one.
    /// </summary>
    public Guid Conversation { get; init; }
}
