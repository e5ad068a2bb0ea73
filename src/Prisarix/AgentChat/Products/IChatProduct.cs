namespace Prisarix.AgentChat.Products;

using System;
using Prisarix.AgentChat.Conversations;

/// <summary>
/// The program that provides a chat with the connectors of this library.
/// </summary>
public interface IChatProduct
{
    /// <summary>
    /// The identifier of the program.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// The title of the program.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// The project the chat is called to work on.
    /// </summary>
    ChatProject Project { get; }

    /// <summary>
    /// The tools of the program.
    /// </summary>
    IProductTools Tools { get; }

    /// <summary>
    /// Occurs when the project of the program changes while the chat is open.
    /// </summary>
    event EventHandler ProjectChanged;
}
