using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Evos.Api.CollaborationRepository.Extensibility;
using Evos.Api.Model.Output;
using Evos.ModelsRepository;
using Evos.ModelsRepository.DataProvider;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// The processors of uncommitted changes: before a publish, the branch's model and then the new one
/// are written to a models repository (the branch's model committed, the new one as the local
/// change), and each processor looks at that repository.
/// </summary>
internal sealed partial class HttpCollaborationRepository
{
    internal List<IUncommittedChangesProcessor> UncommittedChangesProcessors { get; } = new List<IUncommittedChangesProcessor>();

    partial void ProcessUncommittedChanges(JsonNode headModel, JsonNode model, List<OperationOutputEntry> log)
    {
        if (UncommittedChangesProcessors.Count == 0)
        {
            return;
        }

        var repository = new InMemoryModelsRepository();
        var writer = new ExchangeModelRepositoryWriter();
        if (headModel != null)
        {
            var head = headModel.Deserialize<ExchangeModelDocument>(ExchangeModelDocument.ReadOptions);
            repository.ExecuteTransaction(TransactionDescription.Publish, w => writer.Write(w, head));
            repository.CommitLocalChanges();
        }

        var document = model.Deserialize<ExchangeModelDocument>(ExchangeModelDocument.ReadOptions);
        repository.ExecuteTransaction(TransactionDescription.Publish, w => writer.Write(w, document));

        foreach (var processor in UncommittedChangesProcessors)
        {
            var result = processor.Process(repository);
            log.AddRange(result.Diagnostics);
            if (result.Exception != null)
            {
                log.Report($"{processor.GetType().Name}: {result.Exception.Message}", OutputLevel.Error);
            }
        }
    }
}
