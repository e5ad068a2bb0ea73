using System.Collections.Generic;
using System.IO;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Reads and publishes models on a collaboration server. The calls do not throw for a failure of
/// the server or of the model: it comes back as an <see cref="OperationResult{T}"/> in the error
/// state, with the exception and the diagnostics.
/// </summary>
public interface ICollaborationRepository
{
    /// <summary>
    /// The levels of every product on the branch, in product-tree order. An empty list when the
    /// branch holds no model yet (with a warning).
    /// </summary>
    OperationResult<List<EvosLevelLocation>> GetLevels(RepositoryLocation location);

    /// <summary>
    /// The buildings, levels and rooms of the product named <paramref name="productName"/>.
    /// </summary>
    OperationResult<EvosProductStructure> GetProductStructure(RepositoryLocation location, string productName);

    /// <summary>
    /// Publishes the exchange model read from <paramref name="model"/> (read to its end before the
    /// call returns) as the branch's new revision, unless the branch already holds the same model.
    /// </summary>
    OperationResult<PublishResult> Publish(RepositoryLocation location, Stream model);
}
