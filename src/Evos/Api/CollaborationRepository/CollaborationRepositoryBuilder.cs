using Evos.Api.CollaborationRepository.Logging;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Makes an <see cref="ICollaborationRepository"/>: <c>new CollaborationRepositoryBuilder().UseLogger(logger).Build()</c>.
/// </summary>
public sealed partial class CollaborationRepositoryBuilder
{
    private ICollaborationLogger _logger = NullCollaborationLogger.Instance;

    /// <summary>
    /// Writes the repository's messages to <paramref name="logger"/> (none are written without it).
    /// </summary>
    public CollaborationRepositoryBuilder UseLogger(ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        return this;
    }

    /// <summary>
    /// A new repository with what was set so far; the builder can go on to build more.
    /// </summary>
    public ICollaborationRepository Build()
    {
        var repository = new HttpCollaborationRepository(new CollaborationServerClient(), _logger);
        Configure(repository);
        return repository;
    }

    /// <summary>
    /// Gives <paramref name="repository"/> what the builder's extensions set; a build without them
    /// leaves the call out.
    /// </summary>
    partial void Configure(HttpCollaborationRepository repository);
}
