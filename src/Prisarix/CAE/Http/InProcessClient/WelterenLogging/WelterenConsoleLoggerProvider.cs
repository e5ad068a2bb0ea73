/*
 * Logger provider that creates a WelterenConsoleLogger for each requested category, all sharing
 * one highlight manager, options instance and CAD UI context. Dispose releases nothing.
 */
using Microsoft.Extensions.Logging;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Evos.CadTaskClassic;

namespace Prisarix.CAE.Http.InProcessClient.WelterenLogging;

public sealed class WelterenConsoleLoggerProvider : ILoggerProvider
{
	private readonly IAcadHighlightManager _highlightManager;
	private readonly WelterenLoggerOptions _options;
	private readonly ICadUiContext _cadUiContext;

	public WelterenConsoleLoggerProvider(
		IAcadHighlightManager highlightManager
		, WelterenLoggerOptions    options
		, ICadUiContext cadUiContext
		)
	{
		Guard.ThrowIf.Argument.IsNull(cadUiContext, nameof(cadUiContext));
		Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));
		Guard.ThrowIf.Argument.IsNull(options, nameof(options));

		_highlightManager = highlightManager;
		_options = options;
		_cadUiContext = cadUiContext;
	}

	/// <summary>
	/// Each call returns a new logger; because the options instance is shared, a change to it
	/// reaches every logger.
	/// </summary>
	public ILogger CreateLogger(string categoryName)
		=> new WelterenConsoleLogger(categoryName, _highlightManager, _options, _cadUiContext);

	public void Dispose()
	{
		// No-op
	}
}
