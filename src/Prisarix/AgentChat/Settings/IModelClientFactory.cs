using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Models;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Makes the clients that stream the replies of the models of one set of settings.
/// </summary>
internal interface IModelClientFactory
{
    /// <summary>
    /// Makes a client for the model.
    /// </summary>
    /// <param name="model">The provider and model to talk to.</param>
    /// <returns>The client.</returns>
    IModelClient Create(ModelId model);
}
