/*
 * Adapts the collaboration repository's ICollaborationLogger calls to a
 * Microsoft.Extensions.Logging ILogger. Each method maps the collaboration level to a Microsoft
 * level through a fixed table indexed by the enum's integer value. It returns early when that
 * level is disabled, and otherwise forwards the message or format, its arguments and any exception
 * to the wrapped logger's Log extension overloads.
 */
using System;
using Evos.Api.CollaborationRepository.Logging;

using Microsoft.Extensions.Logging;

// ReSharper disable RedundantLambdaSignatureParentheses
#pragma warning disable CA1848

namespace Prisarix.CAE.Http.InProcessClient.CollabLogging;

internal sealed class MicrosoftCollabLogger : ICollaborationLogger
{
	/// <summary>
	/// Entry i is the level for collaboration value i, from 0 as Trace up to 5 as Critical; a value
	/// outside 0 to 5 throws IndexOutOfRangeException, and LogLevel.None is never produced.
	/// </summary>
	private static readonly LogLevel[] MsLogLevelMap =
		[LogLevel.Trace, LogLevel.Debug, LogLevel.Information, LogLevel.Warning, LogLevel.Error, LogLevel.Critical];
	private readonly ILogger _logger;

	public MicrosoftCollabLogger(ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
	}

	public bool IsEnabled(CollaborationLogLevel level)
	{
		return _logger.IsEnabled(MsLogLevelMap[(int)level]);
	}

	public void Log(CollaborationLogLevel level, string message)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		// An empty argument array sends the message as a template with nothing substituted.
		_logger.Log(logLevel, message, []);
	}

	public void Log<T>(CollaborationLogLevel level, string format, T arg)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		// The generic argument is boxed into an object array because the Log extension takes
		// params object[].
		_logger.Log(logLevel, format, [arg]);
	}

	public void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		_logger.Log(logLevel, format, [arg1, arg2]);
	}

	public void Log<T1, T2, T3>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2, T3 arg3)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		_logger.Log(logLevel, format, [arg1, arg2, arg3]);
	}

	public void Log(CollaborationLogLevel level, string format, params object[] args)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		_logger.Log(logLevel, format, args);
	}

	public void Log(CollaborationLogLevel level, Exception exception, string message)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		_logger.Log(logLevel, exception, message, []);
	}

	public void Log<T>(CollaborationLogLevel level, Exception exception, string format, T arg)
	{
		var logLevel = MsLogLevelMap[(int)level];
		if (!_logger.IsEnabled(logLevel))
			return;

		_logger.Log(logLevel, exception, format, [arg]);
	}
}
