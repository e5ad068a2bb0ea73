using Prisarix.AgentChat.Products;

namespace Prisarix.CAE.AiChat
{
    /// <summary>
    /// The tools the chat agent of the product may call: those of the AI bridge the user allows,
    /// described again when the allowed set changes.
    /// </summary>
    public interface IAiChatTools : IProductTools, IProductToolsChanged
    {
    }
}
