/*
 * Logger that formats each entry into one line and prints it to the CAD console through the
 * highlight manager. Log renders the message and skips entries that have neither text nor an
 * exception. It adds the optional timestamp, level and category prefixes set in the shared options
 * and appends the exception text on a new line. The print is then posted to the CAD UI
 * synchronization context instead of running on the caller's thread.
 */
using Microsoft.Extensions.Logging;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Evos.CadTaskClassic;
using System;
using System.Text;

namespace Prisarix.CAE.Http.InProcessClient.WelterenLogging;

public sealed class WelterenConsoleLogger : ILogger
{
	private readonly string                _categoryName;
	private readonly IAcadHighlightManager _highlightManager;
	private readonly WelterenLoggerOptions     _options;
	private readonly ICadUiContext   _cadUiContext;

	public WelterenConsoleLogger(
		  string               categoryName
		, IAcadHighlightManager highlightManager
		, WelterenLoggerOptions    options
		, ICadUiContext cadUiContext
		)
	{
		// categoryName is not checked; a null category prints as empty parentheses when categories
		// are enabled.
		Guard.ThrowIf.Argument.IsNull(cadUiContext, nameof(cadUiContext));
		Guard.ThrowIf.Argument.IsNull(options, nameof(options));
		Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));

		_categoryName     = categoryName;
		_highlightManager = highlightManager;
		_options          = options;
		_cadUiContext     = cadUiContext;
	}

	public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception?, string> formatter)
	{
		if (!IsEnabled(logLevel))
			return;

		var renderedMessage = formatter(state, exception);
		// An empty message with an exception still prints, so the exception is not lost.
		if (string.IsNullOrEmpty(renderedMessage) && exception is null)
			return;

		var stringBuilder = new StringBuilder();

		if (_options.IncludeTimestamp)
			stringBuilder.Append('[').Append(DateTime.Now.ToString(_options.TimestampFormat)).Append("] ");

		// The level tag is left out for Error and Critical even when IncludeLogLevel is on.
		if (_options.IncludeLogLevel && logLevel is not (LogLevel.Error or LogLevel.Critical))
			stringBuilder.Append('[').Append(GetLogLevelText(logLevel)).Append("] ");

		if (_options.IncludeCategory)
			stringBuilder.Append('(').Append(_categoryName).Append(") ");

		stringBuilder.Append(renderedMessage);

		if (exception is not null)
			stringBuilder.AppendLine().Append(exception);

		var resultMessage = stringBuilder.ToString();

		// Post is asynchronous, so the finished string is captured and printing happens later on
		// the UI context.
		_cadUiContext.SynchronizationContext.Post(_ => _highlightManager.AcadConsolePrint(resultMessage), null);
	}

	private string GetLogLevelText(LogLevel logLevel) => logLevel switch
	{
		  LogLevel.Trace       => "TRACE"
		, LogLevel.Debug       => "DEBUG"
		, LogLevel.Information => "INFO"
		, LogLevel.Warning     => "WARNING"
		, LogLevel.Error       => "ERROR"
		, LogLevel.Critical    => "CRITICAL"
		, _                    => "???"
	};

	/// <summary>
	/// Only None is filtered out here; the minimum level is applied by the logging framework set up
	/// in AddWelterenLogging.
	/// </summary>
	public bool      IsEnabled(LogLevel logLevel) => logLevel is not (LogLevel.None);
	/// <summary>
	/// Scopes are not supported; null is returned and no scope data appears in the output.
	/// </summary>
	public IDisposable? BeginScope<TState>(TState state) => null;
}
