using Evos.Api.Model.Output;
using Evos.ModelsRepository;

namespace Evos.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Looks at a repository's local changes before they are published (to report them, to check them);
/// the entries of its result go into the publish's output.
/// </summary>
public interface IUncommittedChangesProcessor
{
    OperationResult<Unit> Process(IConcurrentRepository repository);
}
