/*
 * Carries out the in-process Evos operations against a collaboration repository. The get methods
 * pack the server URL, project and branch into a RepositoryLocation and return the repository's
 * OperationResult unchanged. PostCollabDtr first serializes the model into an in-memory stream,
 * rewinds it and publishes it. Ping only writes a log entry and returns true.
 */
using System.Collections.Generic;
using System.IO;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;
using Evos.Api.Model.Serialization.Interfaces;
using Microsoft.Extensions.Logging;

namespace Prisarix.CAE.Http.InProcessClient;

/// <summary>
/// Resolved once per scope by the in-process client; it is only used for one call.
/// </summary>
internal sealed class LocalEvosApiExecutor
{
    private readonly ICollaborationRepository _collabService;

    private readonly ILogger<LocalEvosApiExecutor> _logger;

    public LocalEvosApiExecutor(
        ICollaborationRepository collabService,
        ILogger<LocalEvosApiExecutor> logger)
    {
        Guard.ThrowIf.Argument.IsNull(collabService, nameof(collabService));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _collabService = collabService;
        _logger = logger;
    }

    /// <summary>
    /// Never touches the repository, so true shows only that the scope and executor could be
    /// created.
    /// </summary>
    public bool Ping()
    {
        _logger.LogInformation("* LOCAL PING *");

        return true;
    }

    public OperationResult<List<EvosLevelLocation>> GetCollabLevels(
        string serverUrl,
        string project,
        string branch)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));

        // The same three values identify the repository location in all three repository calls.
        RepositoryLocation location = new(
            serverUrl,
            project,
            branch);

        return _collabService.GetLevels(location);
    }

    public OperationResult<EvosProductStructure> GetCollabProductStructure(
        string serverUrl,
        string project,
        string branch,
        string productName)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

        RepositoryLocation location = new(
            serverUrl,
            project,
            branch);

        return _collabService.GetProductStructure(
            location,
            productName);
    }

    public OperationResult<PublishResult> PostCollabDtr(
        string serverUrl,
        string project,
        string branch,
        IReadOnlyExchangeModel model,
        IExchangeModelSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        RepositoryLocation location = new(
            serverUrl,
            project,
            branch);

        using MemoryStream stream = new();

        // The whole serialized model is held in memory before anything is sent.
        serializer.Serialize(model, stream);

        // Rewinds after writing; otherwise Publish would start reading at the end of the stream
        // and find no data.
        stream.Position = 0;

        // The stream is disposed when this method returns, so it has to be fully read within this
        // synchronous Publish call.
        return _collabService.Publish(
            location,
            stream);
    }
}
