namespace Prisarix.AgentChat.Settings;

/// <summary>
/// The wire API a provider's models are reached through. Some members are second names of one API.
/// </summary>
internal enum ProviderApi
{
    /// <summary>No API; never served by a protocol.</summary>
    None = 0,

    /// <summary>The Anthropic Messages API.</summary>
    AnthropicMessages = 1,

    /// <summary>The Anthropic Messages API (the name the settings form uses).</summary>
    Anthropic = AnthropicMessages,

    /// <summary>The OpenAI Chat Completions API and the servers compatible with it.</summary>
    OpenAiChat = 2,

    /// <summary>The OpenAI Chat Completions API (the name the settings form uses).</summary>
    OpenAiChatCompletions = OpenAiChat,

    /// <summary>A server compatible with the OpenAI Chat Completions API.</summary>
    OpenAiCompatible = OpenAiChat,

    /// <summary>The GigaChat API.</summary>
    GigaChat = 3,
}
