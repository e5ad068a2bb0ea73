/*
 * Registers the console logger on a logging builder: the options are created and configured once,
 * the minimum level is set on the builder, and the options and provider are added to the service
 * collection as singletons for the provider's constructor.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Prisarix.CAE.Http.InProcessClient.WelterenLogging;

public static class WelterenLoggingBuilderExtensions
{
	public static ILoggingBuilder AddWelterenLogging(
		  this ILoggingBuilder builder
		, LogLevel             minLevel
		, Action<WelterenLoggerOptions>? configure = null
		)
	{
		Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));

		var options = new WelterenLoggerOptions();
		configure?.Invoke(options);

		builder.SetMinimumLevel(minLevel);

		builder.Services.AddSingleton(options);
		// Resolving the provider also needs IAcadHighlightManager and ICadUiContext to be
		// resolvable from the same container.
		builder.Services.AddSingleton<ILoggerProvider, WelterenConsoleLoggerProvider>();

		return builder;
	}
}
