using System.Collections.Generic;
using System.IO;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Reads from and publishes to the repositories of a collaboration server.
/// </summary>
public interface ICollaborationRepository
{
    /// <summary> The levels of the repository at <paramref name="location"/>. </summary>
    OperationResult<List<EvosLevelLocation>> GetLevels(RepositoryLocation location);

    /// <summary> The buildings, levels and rooms of the product <paramref name="productName"/>. </summary>
    OperationResult<EvosProductStructure> GetProductStructure(RepositoryLocation location, string productName);

    /// <summary> Imports the serialized model of <paramref name="model"/> and pushes the changes. </summary>
    OperationResult<PublishResult> Publish(RepositoryLocation location, Stream model);
}
