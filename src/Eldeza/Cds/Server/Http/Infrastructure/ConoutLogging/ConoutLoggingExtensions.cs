/*
 * Registers a ConoutLoggerProvider, which opens the console device immediately at registration
 * rather than on first log.
 */
using Microsoft.Extensions.Logging;

namespace Eldeza.Cds.Server.Http.Infrastructure.ConoutLogging;

public static class ConoutLoggingExtensions
{
    public static ILoggingBuilder AddConoutLogging(this ILoggingBuilder builder)
    {
        builder.AddProvider(new ConoutLoggerProvider());
        return builder;
    }
}
