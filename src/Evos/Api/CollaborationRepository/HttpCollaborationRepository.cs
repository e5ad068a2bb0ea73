using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Evos.Api.CollaborationRepository.Logging;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// The repository that <see cref="CollaborationRepositoryBuilder"/> builds: each call reads or
/// writes the branch's model on the collaboration server and turns every failure into an error
/// result.
/// </summary>
internal sealed partial class HttpCollaborationRepository : ICollaborationRepository
{
    private readonly CollaborationServerClient _server;
    private readonly ICollaborationLogger _logger;

    public HttpCollaborationRepository(CollaborationServerClient server, ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(server, nameof(server));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _server = server;
        _logger = logger;
    }

    public OperationResult<List<EvosLevelLocation>> GetLevels(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        return Run(location, "GetLevels", log =>
        {
            var document = ReadBranchModel(location, log);
            if (document == null)
            {
                return new List<EvosLevelLocation>();
            }

            var levels = ExchangeModelStructureReader.FindLevels(document);
            _logger.Log(CollaborationLogLevel.Information, "Found {Count} levels in {Location}", levels.Count, location.ToString());
            return levels;
        });
    }

    public OperationResult<EvosProductStructure> GetProductStructure(RepositoryLocation location, string productName)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

        return Run(location, "GetProductStructure", log =>
        {
            var document = ReadBranchModel(location, log);
            var structure = document == null ? null : ExchangeModelStructureReader.ReadProductStructure(document, productName);
            if (structure == null)
            {
                log.Report($"Продукт '{productName}' не найден в {location}.", OutputLevel.Error);
            }

            return structure;
        });
    }

    public OperationResult<PublishResult> Publish(RepositoryLocation location, Stream model)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        return Run(location, "Publish", log =>
        {
            var modelNode = ReadModel(model);

            var head = _server.GetHead(location);
            if (head?.Model != null && JsonNode.DeepEquals(head.Model, modelNode))
            {
                log.Report($"Модель не изменилась, ревизия {head.Revision} в {location} остаётся текущей.", OutputLevel.Information);
                _logger.Log(CollaborationLogLevel.Information, "No changes to publish to {Location}", location.ToString());
                return new PublishResult { State = PublishState.NoChanges, ChangeCount = 0 };
            }

            var changeCount = ExchangeModelChanges.Count(head?.Model, modelNode);
            ProcessUncommittedChanges(head?.Model, modelNode, log);
            var revision = _server.PutModel(location, modelNode);
            log.Report($"Модель опубликована в {location}, ревизия {revision}, изменений: {changeCount}.", OutputLevel.Information);
            _logger.Log(CollaborationLogLevel.Information, "Published revision {Revision} with {ChangeCount} changes to {Location}", revision, changeCount, location.ToString());
            return new PublishResult { State = PublishState.Published, ChangeCount = changeCount };
        });
    }

    /// <summary>
    /// Hands the change from <paramref name="headModel"/> (null when the branch has none) to
    /// <paramref name="model"/> to the processors of uncommitted changes, which write to
    /// <paramref name="log"/>; a build without them leaves the call out.
    /// </summary>
    partial void ProcessUncommittedChanges(JsonNode headModel, JsonNode model, List<OperationOutputEntry> log);

    /// <summary>
    /// Reads the stream to its end and checks that it is an exchange model before anything is sent.
    /// </summary>
    /// <exception cref="InvalidDataException">The stream is not an exchange model.</exception>
    private static JsonNode ReadModel(Stream model)
    {
        string text;
        using (var reader = new StreamReader(model, System.Text.Encoding.UTF8, true, 81920, leaveOpen: true))
        {
            text = reader.ReadToEnd();
        }

        JsonNode node;
        try
        {
            node = JsonNode.Parse(text, documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            // The typed read checks the shape (products and their instances) the structure reader relies on.
            if (node is not JsonObject || JsonSerializer.Deserialize<ExchangeModelDocument>(text, ExchangeModelDocument.ReadOptions) == null)
            {
                throw new InvalidDataException("The exchange model must be a JSON object.");
            }
        }
        catch (JsonException exception)
        {
            throw new InvalidDataException($"The exchange model is not valid JSON: {exception.Message}", exception);
        }

        return node;
    }

    /// <summary>
    /// The branch's model, or null with a warning when nothing has been published to it.
    /// </summary>
    private ExchangeModelDocument ReadBranchModel(RepositoryLocation location, List<OperationOutputEntry> log)
    {
        var head = _server.GetHead(location);
        if (head?.Model == null)
        {
            log.Report($"В {location} нет опубликованной модели.", OutputLevel.Warning);
            return null;
        }

        return head.Model.Deserialize<ExchangeModelDocument>(ExchangeModelDocument.ReadOptions);
    }

    private OperationResult<T> Run<T>(RepositoryLocation location, string operation, Func<List<OperationOutputEntry>, T> action)
    {
        var log = new List<OperationOutputEntry>();
        _logger.Log(CollaborationLogLevel.Debug, "{Operation} at {Location}", operation, location.ToString());
        try
        {
            var value = action(log);
            var state = log.Exists(e => e.Level >= OutputLevel.Error) ? OperationResultState.Error : OperationResultState.Ok;
            return new OperationResult<T>(state, value, log, null);
        }
        catch (Exception exception)
        {
            _logger.Log(CollaborationLogLevel.Error, exception, "{Operation} failed", operation);
            log.Report($"{operation}: {exception.Message}", OutputLevel.Error);
            return new OperationResult<T>(OperationResultState.Error, default, log, exception);
        }
    }
}
