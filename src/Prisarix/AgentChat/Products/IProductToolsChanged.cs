namespace Prisarix.AgentChat.Products;

using System;

/// <summary>
/// Implemented by a product whose tools may change while the chat is open, so the chat describes them again.
/// </summary>
public interface IProductToolsChanged
{
    /// <summary>
    /// Occurs when the product's tools, or their instructions, have changed.
    /// </summary>
    event EventHandler? ToolsChanged;
}
