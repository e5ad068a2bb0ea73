using System;
using System.IO;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// A parsed Server-Sent Event per the HTML spec: the concatenated <c>data</c> field lines.
/// Only <c>data</c> is read; other fields are ignored. Lines starting with <c>:</c> (comments
/// and keepalives from proxies) are skipped.
/// </summary>
internal sealed record ServerSentEvent
{
    public ServerSentEvent(string data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Data = data;
    }

    public string Data { get; }
}

/// <summary>Reads complete events from an SSE stream, reporting each raw line as it arrives.</summary>
internal sealed class ServerSentEventReader
{
    private readonly TextReader _reader;
    private readonly Action _onLine;

    public ServerSentEventReader(TextReader reader, Action onLine)
    {
        Guard.ThrowIf.Argument.IsNull(reader);
        Guard.ThrowIf.Argument.IsNull(onLine);

        _reader = reader;
        _onLine = onLine;
    }

    /// <summary>Returns the next event, or null at end of stream.</summary>
    public async Task<ServerSentEvent?> ReadAsync()
    {
        var data = new System.Text.StringBuilder();
        bool hasData = false;
        while (true)
        {
            string? line = await _reader.ReadLineAsync().ConfigureAwait(false);
            if (line is null)
            {
                break;
            }

            // This runs for every line read, including blank lines and comment or keepalive lines,
            // before any filtering.
            _onLine();

            // A blank line ends an event only once data has been collected. Blank lines between
            // events are skipped.
            if (line.Length == 0)
            {
                if (hasData)
                {
                    break;
                }
                continue;
            }

            if (line[0] == ':')
            {
                continue;
            }

            int colon = line.IndexOf(':', StringComparison.Ordinal);
            // A line with no colon is a field name with an empty value, so a bare "data" adds an
            // empty data line.
            string field = colon < 0 ? line : line[..colon];
            if (!string.Equals(field, "data", StringComparison.Ordinal))
            {
                continue;
            }

            string value = colon < 0 ? "" : line[(colon + 1)..];
            // Only one leading space is removed: "data:  x" yields " x".
            if (value.Length > 0 && value[0] == ' ')
            {
                value = value[1..];
            }

            // Data lines are joined with '\n' and get no trailing newline: "data: a" then "data:
            // b" gives "a\nb".
            if (hasData)
            {
                data.Append('\n');
            }

            data.Append(value);
            hasData = true;
        }

        // At end of stream, data still pending without a closing blank line is returned as a final
        // event.
        return hasData ? new ServerSentEvent(data.ToString()) : null;
    }
}
