using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   The line-based framing of the traffic with the SOLIDWORKS assistent: every message of the bridge is a single line
///   (the UTF-8 JSON text of a <see cref="BridgeRequest" /> or a <see cref="BridgeResponse" /> and a LF).
/// </summary>
public static class LineFraming
{
	private const byte LineFeed = (byte)'\n';

	/// <summary>
	/// Throws on invalid UTF-8 rather than substituting characters, so a corrupted message fails
	/// loudly.
	/// </summary>
	private static readonly UTF8Encoding Utf8 = new(false, true);

	/// <summary>
	///   Writes <paramref name="json" /> followed by a LF and flushes <paramref name="stream" />.
	/// </summary>
	public static async Task WriteLineAsync(Stream stream, string json, CancellationToken cancellationToken)
	{
		Guard.ThrowIf.Argument.IsNull(stream);
		Guard.ThrowIf.Argument.IsNull(json);

		byte[] payload = Utf8.GetBytes(json + "\n");
		// The 8388608-byte limit (8 MiB) includes the LF and matches the limit ReadLineAsync
		// enforces.
		if (payload.Length > 8388608)
		{
			throw new InvalidDataException($"The message takes {payload.Length} bytes, more than {8388608}");
		}

		await stream.WriteAsync(payload, cancellationToken).ConfigureAwait(false);
		await stream.FlushAsync(cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	///   Reads one message from <paramref name="stream" />: the bytes up to, without, the LF. <c>null</c> if the stream is
	///   closed without one unfinished.
	/// </summary>
	public static async Task<string?> ReadLineAsync(Stream stream, CancellationToken cancellationToken)
	{
		Guard.ThrowIf.Argument.IsNull(stream);

		using MemoryStream line = new();
		byte[] chunk = new byte[4096];
		int read, lineFeed;
		do
		{
			// Reads may return bytes of the next message after the LF; those bytes are dropped, so
			// one stream must carry one message per read cycle.
			read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
			if (read == 0)
			{
				// End of stream returns null even if part of a line was already read; the partial
				// line is lost.
				return null;
			}

			lineFeed = Array.IndexOf(chunk, LineFeed, 0, read);
			line.Write(chunk, 0, lineFeed < 0 ? read : lineFeed);

			// Checked per chunk, so an endless line without a LF stops at about 8 MiB plus one
			// chunk.
			if (line.Length > 8388608L)
			{
				throw new InvalidDataException($"The message is longer than {8388608} bytes");
			}
		} while (lineFeed < 0);

		// GetBuffer avoids a copy; only the first Length bytes are valid.
		return Utf8.GetString(line.GetBuffer(), 0, (int)line.Length);
	}
}
