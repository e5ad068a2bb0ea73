namespace Prisarix.AgentChat.Models;

/// <summary>
/// Gives the secret key for connecting to a model provider.
/// </summary>
internal interface IApiKeySource
{
    /// <summary>
    /// Gives the key for the provider of the id or null when there is no key for the provider.
    /// </summary>
    /// <param name="providerId">The id of the provider.</param>
    string? GetKey(string providerId);
}
