/*
 * Offers the same four operations as the HTTP client but runs them inside the current process.
 * Each call checks its arguments, then runs on a thread-pool thread via Task.Run, where it opens a
 * new DI scope from the container, resolves a LocalEvosApiExecutor and invokes one executor
 * method. The scope, and the services it created, are disposed as soon as that method returns.
 * IsActiveEvosAutoTests is stored in the container, where it is read each time a collaboration
 * repository is built.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;
using Evos.Api.Model.Serialization.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Http.InProcessClient;

/// <summary>
/// In-process-клиент Evos API
/// </summary>
[Component(Singleton: false)]
public sealed class InProcessEvosApiClient : IInProcessEvosApiClient
{
    #region . Fields .

    /// <summary>
    /// Source of every scope; this class holds no other state.
    /// </summary>
    private readonly ILocalEvosApiClientServiceContainer _container;

    #endregion

    #region . Properties .

    /// <summary>
    /// Forwards to the container; the container reads the flag when each repository is resolved, so
    /// a change affects calls started afterwards.
    /// </summary>
    public bool IsActiveEvosAutoTests
    {
        get => _container.IsActiveEvosAutoTests;
        set => _container.IsActiveEvosAutoTests = value;
    }

    #endregion

    #region . Ctors .

    public InProcessEvosApiClient(ILocalEvosApiClientServiceContainer container)
    {
        Guard.ThrowIf.Argument.IsNull(container, nameof(container));

        _container = container;
    }

    #endregion

    #region . Methods .

    public async Task<bool> Ping(CancellationToken cancellationToken)
    {
        // A static lambda, since Ping needs no captured arguments.
        return await ExecuteScopedAsync(
            static executor => executor.Ping(),
            cancellationToken);
    }

    public async Task<OperationResult<List<EvosLevelLocation>>> GetCollabLevels(
        string serverUrl,
        string project,
        string branch,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));

        return await ExecuteScopedAsync(
            executor => executor.GetCollabLevels(serverUrl, project, branch),
            cancellationToken);
    }

    public async Task<OperationResult<EvosProductStructure>> GetCollabProductStructure(
        string serverUrl,
        string project,
        string branch,
        string productName,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

        return await ExecuteScopedAsync(
            executor => executor.GetCollabProductStructure(serverUrl, project, branch, productName),
            cancellationToken);
    }

    public async Task<OperationResult<PublishResult>> PostCollabDtr(
        string serverUrl,
        string project,
        string branch,
        IReadOnlyExchangeModel model,
        IExchangeModelSerializer serializer,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(branch, nameof(branch));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        return await ExecuteScopedAsync(
            executor => executor.PostCollabDtr(serverUrl, project, branch, model, serializer),
            cancellationToken);
    }

    /// <summary>
    /// The token is only passed to Task.Run, so it can stop the work only before it starts; once
    /// running, the action cannot observe cancellation. Exceptions thrown by the action fault the
    /// returned task.
    /// </summary>
    private Task<T> ExecuteScopedAsync<T>(
        Func<LocalEvosApiExecutor, T> action,
        CancellationToken cancellationToken)
    {
        return Task.Run(
            () =>
            {
                using IServiceScope scope = _container.CreateScope();

                // Throws if the executor is not registered; the container registers it as scoped,
                // so each call gets its own instance.
                LocalEvosApiExecutor executor =
                    scope.ServiceProvider.GetRequiredService<LocalEvosApiExecutor>();

                return action(executor);
            },
            cancellationToken);
    }

    #endregion
}
