/*
 * Lazily builds a private service provider for in-process Evos calls and hands out scopes from it.
 * The first CreateScope registers the given highlight manager and UI context as singletons, adds
 * logging, registers a transient collaboration repository factory and a scoped
 * LocalEvosApiExecutor, then keeps the provider for all later scopes. The repository factory reads
 * IsActiveEvosAutoTests every time it runs.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Evos.Api.CollaborationRepository;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prisarix.CAE.Http.InProcessClient.CollabLogging;
using Prisarix.CAE.Http.InProcessClient.WelterenLogging;
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.Utils;

namespace Prisarix.CAE.Http.InProcessClient;

/// <summary>
/// Локальный контейнер сервисов для in-process-режима Evos API.
/// </summary>
[Component(Singleton: false)]
public sealed class LocalEvosApiClientServiceContainer : ILocalEvosApiClientServiceContainer
{
    private readonly IAcadHighlightManager _highlightManager;

    private readonly ICadUiContext _cadUiContext;

    /// <summary>
    /// Null until the first CreateScope; built once and then reused.
    /// </summary>
    private IServiceProvider _serviceProvider;

    public bool IsActiveEvosAutoTests { get; set; }

    #region . Ctors .

    public LocalEvosApiClientServiceContainer(
        IAcadHighlightManager highlightManager,
        ICadUiContext cadUiContext)
    {
        Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));
        Guard.ThrowIf.Argument.IsNull(cadUiContext, nameof(cadUiContext));

        _highlightManager = highlightManager;
        _cadUiContext = cadUiContext;
    }

    #endregion

    #region . Methods .

    public IServiceScope CreateScope()
    {
        // The first call builds the provider; later calls only open new scopes on it.
        _serviceProvider ??= CreateServiceProvider();

        return _serviceProvider.CreateScope();
    }

    private IServiceProvider CreateServiceProvider()
    {
        ServiceCollection services = new();

        // Registers the existing instance, so every scope shares the object passed to the
        // constructor.
        services.AddSingleton(_highlightManager);

        services.AddLogging(builder =>
        {
            builder.AddWelterenLogging(LogLevel.Information, options =>
            {
                options.IncludeLogLevel = true;
            });
        });

        services.AddSingleton(_cadUiContext);

        // Transient, so each resolution builds a new repository; one executor per scope therefore
        // gets one new repository per call.
        services.AddTransient<ICollaborationRepository>(sp =>
        {
            ILoggerFactory loggerFactory = sp.GetRequiredService<ILoggerFactory>();

            // Repository log output goes under the category "Evos.Cds.Collab".
            MicrosoftCollabLogger collabLogger =
                new(loggerFactory.CreateLogger("Evos.Cds.Collab"));

            CollaborationRepositoryBuilder collabRepositoryBuilder = new CollaborationRepositoryBuilder().UseLogger(collabLogger);

            // The flag is checked at resolution time, not when the provider is built, so switching
            // it later still affects repositories built afterwards.
            if (IsActiveEvosAutoTests)
            {
                collabRepositoryBuilder.AddUncommittedChangesProcessor(new UncommittedChangesProcessor());
            }

            return collabRepositoryBuilder.Build();
        });

        // Scoped: one executor per CreateScope, disposed with that scope.
        services.AddScoped<LocalEvosApiExecutor>();

        return services.BuildServiceProvider();
    }

    #endregion
}
