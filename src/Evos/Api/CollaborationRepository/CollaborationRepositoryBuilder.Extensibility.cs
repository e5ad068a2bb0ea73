using System.Collections.Generic;
using Evos.Api.CollaborationRepository.Extensibility;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// The processors of uncommitted changes that the built repositories run before each publish.
/// </summary>
public sealed partial class CollaborationRepositoryBuilder
{
    private readonly List<IUncommittedChangesProcessor> _uncommittedChangesProcessors = new List<IUncommittedChangesProcessor>();

    /// <summary>
    /// Runs <paramref name="processor"/> on the local changes before each publish of the repositories
    /// built from now on.
    /// </summary>
    public CollaborationRepositoryBuilder AddUncommittedChangesProcessor(IUncommittedChangesProcessor processor)
    {
        Guard.ThrowIf.Argument.IsNull(processor, nameof(processor));
        _uncommittedChangesProcessors.Add(processor);
        return this;
    }

    partial void Configure(HttpCollaborationRepository repository)
    {
        repository.UncommittedChangesProcessors.AddRange(_uncommittedChangesProcessors);
    }
}
