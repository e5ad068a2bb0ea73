using System;
using Prisarix.AgentChat.Products;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// The bridge tools of the program that the chat may call, as the model's rights allow.
/// </summary>
public interface IAsuChatTools : IProductTools
{
    /// <summary>
    /// Raised when the set of tools open to the chat changes, e.g. after the rights changed.
    /// </summary>
    event EventHandler ToolsChanged;
}
