/*
 * Starts the HTTP server. It enforces a single instance, then registers the concurrency guard,
 * collaboration repository, parent-process monitor, loggers and JSON converters. Next it builds a
 * pipeline of Swagger, the busy gate, a synchronous-IO switch and the endpoints, and runs it until
 * shutdown.
 */
using System.Reflection;
using System.Text;
using System.Text.Json.Serialization;
using Evos.Api.CollaborationRepository;
using Evos.Api.CollaborationRepository.Logging;
using Eldeza.Cds.Serialization;
using Eldeza.Cds.Serialization.Output;
using Eldeza.Cds.Server.Http.Endpoints;
using Eldeza.Cds.Server.Http.Infrastructure;
using Eldeza.Cds.Server.Http.Infrastructure.CollabLogging;
using Eldeza.Cds.Server.Http.Infrastructure.ConoutLogging;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.Configuration;


internal class Program
{
    private static void Main(string[] args)
    {
        // Runs first so that a second instance exits before any host is built.
        SingleInstanceGuard.EnsureSingleInstance();
        // Set before the host is built because ConoutLoggerProvider captures
        // Console.OutputEncoding when it creates its writer.
        Console.OutputEncoding = Encoding.UTF8;

        var builder = WebApplication.CreateBuilder(args);

        builder.WebHost.UseUrls();

        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();

        // A single instance is shared by every request, so BusyMiddleware's gate applies
        // process-wide.
        builder.Services.AddSingleton<ConcurrencyGuard>();

        // The repository is built lazily on first resolution, and its logging is routed to an
        // ILogger under the Evos.Cds.Collab category.
        builder.Services.AddSingleton<ICollaborationRepository>(sp =>
        {
            var msLogger = sp.GetRequiredService<ILoggerFactory>().CreateLogger("Evos.Cds.Collab");
            return new CollaborationRepositoryBuilder()
                .UseLogger(new MicrosoftCollabLogger(msLogger))
                .Build();
        });

        builder.Services.AddHostedService<ParentProcessMonitorService>();

        // Removes the default providers, leaving only the single-line simple console and, when
        // MirrorToConsole is set, the console-device mirror.
        builder.Logging.ClearProviders();
        builder.Logging.AddSimpleConsole(options =>
        {
            options.TimestampFormat = "[yyyy-MM-dd HH:mm:ss] ";
            options.SingleLine = true;
        });

        if (builder.Configuration.GetValue<bool>("MirrorToConsole"))
        {
            builder.Logging.AddConoutLogging();
        }

        // These options govern the JSON that Results.Ok writes in the endpoints. System.Text.Json
        // uses the first listed converter that accepts a type, so earlier entries take precedence.
        builder.Services.Configure<JsonOptions>(options =>
        {
            options.SerializerOptions.Converters.Add(new SimpleExceptionConverter());
            options.SerializerOptions.Converters.Add(new JsonStringEnumConverter());
            options.SerializerOptions.Converters.Add(new PolymorphicTypeAwareConverterFactory
            (
                new PolymorphicTypeAwareConverterOptions
                {
                    Policy = PolymorphicTypeAwareConverterPolicy.IdDisambiguation,
                }
            ));
            EvosOutputJsonConverters.AddTo(options.SerializerOptions);
        });

        var app = builder.Build();

        // Provider type names lose their "LoggerProvider" text; for example, ConsoleLoggerProvider
        // becomes Console.
        var registeredProviderTypes = app.Services.GetServices<ILoggerProvider>()
                                        .Select(p => p.GetType().Name.Replace("LoggerProvider", ""))
                                        .Distinct();
        app.Logger.LogInformation("Active loggers: {Providers}", string.Join(", ", registeredProviderTypes));

        app.UseSwagger();
        app.UseSwaggerUI();

        // Placed after Swagger and before the endpoints, so endpoint requests pass through the
        // busy gate.
        app.UseMiddleware<BusyMiddleware>();

        // Kestrel rejects synchronous body reads by default. For the three listed path prefixes,
        // this turns them on per request before the endpoint runs, so a handler such as Publish
        // can read the body stream synchronously.
        app.Use(async (context, next) =>
        {
            if (context.Request.Path.StartsWithSegments("/dtr", StringComparison.InvariantCultureIgnoreCase) ||
                context.Request.Path.StartsWithSegments("/collabdtr", StringComparison.InvariantCultureIgnoreCase) ||
                context.Request.Path.StartsWithSegments("/pathdtr", StringComparison.InvariantCultureIgnoreCase))
            {
                var bodyControl = context.Features.Get<Microsoft.AspNetCore.Http.Features.IHttpBodyControlFeature>();
                if (bodyControl != null)
                {
                    bodyControl.AllowSynchronousIO = true;
                }
            }

            await next(context).ConfigureAwait(false);
        });

        app.MapSystemEndpoints();
        app.MapCollabEndpoints();

        var version = typeof(Program).Assembly.GetName().Version;
        app.Logger.LogInformation("EVOS Server Build: {Version}", version);

        app.Run();
    }
}
