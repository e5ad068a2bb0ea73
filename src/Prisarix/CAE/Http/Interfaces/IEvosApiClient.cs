/*
 * Asynchronous client contract for the Evos API, covering a ping, reads of collaboration levels
 * and product structure, and publishing an exchange model.
 */
using Evos.Api.Model.Read;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Serialization.Interfaces;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Prisarix.CAE.Http.Interfaces;

public interface IEvosApiClient
{
    Task<bool> Ping(CancellationToken cancellationToken);
    Task<OperationResult<List<EvosLevelLocation>>> GetCollabLevels(string serverUrl, string project, string branch, CancellationToken cancellationToken);
    Task<OperationResult<EvosProductStructure>> GetCollabProductStructure(string serverUrl, string project, string branch, string productName, CancellationToken cancellationToken);
    /// <summary>
    /// The caller supplies the serializer, so the model's encoding is chosen outside the client,
    /// and the outcome comes back wrapped in an OperationResult.
    /// </summary>
    Task<OperationResult<PublishResult>> PostCollabDtr(string serverUrl, string project, string branch, IReadOnlyExchangeModel model, IExchangeModelSerializer serializer, CancellationToken cancellationToken);
}
