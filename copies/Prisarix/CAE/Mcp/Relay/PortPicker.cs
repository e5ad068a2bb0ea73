using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Chooses the relay's TCP port on <c>127.0.0.1</c>.</summary>
public static class PortPicker
{
    /// <summary>First port of the range.</summary>
    public const int FirstPort = 47380;

    /// <summary>Number of ports in the range.</summary>
    public const int Range = 100;

    /// <summary>Picks a port: the still free one stored earlier, otherwise the first free one of the range.</summary>
    /// <param name="stored">Port stored earlier by this relay, or <c>null</c>.</param>
    /// <exception cref="IOException">Every port of the range is taken.</exception>
    public static int Pick(int? stored)
    {
        // The stored port comes first, so the relay keeps its address while that port stays free.
        if (stored is { } port && IsFree(port))
        {
            return port;
        }

        // Example: ports 47380 to 47479 are tried in order.
        for (var candidate = FirstPort; candidate < FirstPort + Range; candidate++)
        {
            if (IsFree(candidate))
            {
                return candidate;
            }
        }

        throw new IOException($"No free port on 127.0.0.1 from {FirstPort} to {FirstPort + Range - 1}");
    }

    /// <summary>
    /// Free means a listener can bind now; another process can take the port before Kestrel binds
    /// it.
    /// </summary>
    private static bool IsFree(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);

        try
        {
            listener.Start();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
        finally
        {
            // Stopped in every case, so the probe never holds the port it found free.
            listener.Stop();
        }
    }
}
