using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Scaffolding;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using System;
using System.Collections.Immutable;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
/// The server of the bridge: requests of the calls that arrive to the named pipe and their
/// responses, kept available while evviVel is open.
/// </summary>
public sealed class PipeBridgeServer : Disposable
{
	/// <summary>
	/// How many clients can be waited for at the same time, so that a new call finds one free.
	/// </summary>
	public const int Instances = 4;

	private readonly string _pipeName;
	private readonly Func<BridgeRequest, Task<BridgeResponse>> _handle;
	private readonly Action<Exception> _logError;
	private readonly System.Security.Principal.SecurityIdentifier _user = BridgeContract.CurrentUser();
	/// <summary>
	/// One source stops all the listeners at once when the server is disposed.
	/// </summary>
	private readonly CancellationTokenSource _stop = new();

	public PipeBridgeServer(string pipeName, Func<BridgeRequest, Task<BridgeResponse>> handle, Action<Exception> logError)
	{
		Argument.IsNull(pipeName);
		Argument.IsNull(handle);
		Argument.IsNull(logError);

		_pipeName = pipeName;
		_handle = handle;
		_logError = logError;

		// Each loop keeps one server end waiting, so up to Instances clients can connect at the
		// same time. The count must not exceed the maximum instances passed to the pipe.
		for (int i = 0; i < Instances; i++)
		{
			Task.Run(() => ListenAsync(_stop.Token));
		}
	}

	/// <summary>
	/// After this timeout a server whose server end could not be created is tried again.
	/// </summary>
	public static TimeSpan RetryDelay { get; } = TimeSpan.FromSeconds(1);

	protected override void FreeManagedResources() => _stop.Cancel();

	/// <summary>
	/// Keeps waiting for clients on a new channel until the server is stopped.
	/// </summary>
	private async Task ListenAsync(CancellationToken stop)
	{
		// A failure repeats on every pass of the loop, so it is written down only at its first
		// occurrence, until a pass of it succeeds again.
		bool failing = false;

		while (!stop.IsCancellationRequested)
		{
			try
			{
				if (failing)
				{
					// Only after a failure, so a pipe that cannot be created is retried once a
					// second and does not spin.
					await Task.Delay(RetryDelay, stop).ConfigureAwait(false);
				}

				// A new server end for each client. Disposing it after the single request closes
				// the connection.
				using NamedPipeServerStream pipe = CreatePipe();
				await pipe.WaitForConnectionAsync(stop).ConfigureAwait(false);
				// The failure flag is reset only once a client has connected, so a failure that
				// keeps repeating is logged once.
				failing = false;

				await ServeAsync(pipe, stop).ConfigureAwait(false);
			}
			catch (OperationCanceledException) when (stop.IsCancellationRequested)
			{
				// Cancellation that comes from the stop token ends the loop. Any other
				// cancellation falls through as an ordinary failure.
				break;
			}
			catch (Exception exception)
			{
				if (!failing)
				{
					_logError(exception);
				}

				failing = true;
			}
		}
	}

	/// <summary>
	/// Serves one request and closes the channel.
	/// </summary>
	private async Task ServeAsync(Stream pipe, CancellationToken stop)
	{
		try
		{
			string? line = await LineFraming.ReadLineAsync(pipe, stop).ConfigureAwait(false);
			// Null means the stream ended before a line came, and no response is written.
			if (line is null)
			{
				// The client connected without sending a request.
				return;
			}

			BridgeResponse response = await AnswerAsync(line).ConfigureAwait(false);

			await LineFraming.WriteLineAsync(pipe, BridgeJson.Serialize(response), stop).ConfigureAwait(false);
		}
		catch (Exception exception) when
			(exception is IOException or InvalidDataException or OperationCanceledException)
		{
			// A client that disconnects or breaks off its request is not a failure of the server.
		}
		catch (Exception exception)
		{
			_logError(exception);
		}
	}

	/// <summary>
	/// Deserializes the request and produces the response, never writing out of the JSON protocol.
	/// </summary>
	private async Task<BridgeResponse> AnswerAsync(string line)
	{
		BridgeRequest request;
		try
		{
			request = BridgeJson.Deserialize<BridgeRequest>(line);
		}
		catch (JsonException exception)
		{
			// The request could not be read, so the response carries an empty id. The client still
			// gets a protocol error instead of a closed pipe.
			return BridgeResponse.Failure(
				string.Empty,
				new BridgeError("invalid_argument", $"The request is not valid JSON: {exception.Message}", ImmutableArray<string>.Empty));
		}

		return await _handle(request).ConfigureAwait(false);
	}

	/// <summary>
	/// Creates the channel: for its own user, not accessible remotely, and without inheritance by child processes.
	/// </summary>
	private NamedPipeServerStream CreatePipe()
	{
		// Under Unix (Mono) a pipe takes no access rules: it is a socket in the user's temporary
		// folder, named as the relay's client looks for it.
		if (Environment.OSVersion.Platform != PlatformID.Win32NT)
		{
			return new NamedPipeServerStream(_pipeName, PipeDirection.InOut, Instances, PipeTransmissionMode.Byte,
				PipeOptions.Asynchronous, 0, 0);
		}

		PipeSecurity security = new();
		security.AddAccessRule(new PipeAccessRule(
			_user,
			PipeAccessRights.ReadData | PipeAccessRights.WriteData | PipeAccessRights.CreateNewInstance
				| PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes
				| PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
			AccessControlType.Allow));
		// A deny rule takes precedence over the allow rule above, so network logons are refused
		// even for the same user.
		security.AddAccessRule(new PipeAccessRule(
			new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.NetworkSid, null),
			PipeAccessRights.FullControl,
			AccessControlType.Deny));

		// The two zeros leave the buffer sizes to the system.
		return new NamedPipeServerStream(
			_pipeName,
			PipeDirection.InOut,
			Instances,
			PipeTransmissionMode.Byte,
			PipeOptions.Asynchronous,
			0,
			0,
			security,
			HandleInheritability.None);
	}
}
