using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>Chooses the port of the web relay: the number of the last run while it is free, the first free one of the range next.</summary>
public static class PortPicker
{
    /// <summary>The first port of the range of the relay ports.</summary>
    public const int FirstPort = 47380;

    /// <summary>How many numbers from the first one are tried.</summary>
    public const int Range = 100;

    /// <summary>Picks the port of the web relay.</summary>
    /// <param name="stored">The number of the last run, when it is known.</param>
    /// <returns>A port that was free at the moment of the check. The relay binds it only after it, so the check may race.</returns>
    public static int Pick(int? stored)
    {
        // The port of the last run comes first, so a client address written with it stays valid.
        if (stored is int port && IsFree(port))
        {
            return port;
        }
        // Tries 47380 up to 47479, the first free one wins.
        for (var candidate = FirstPort; candidate < FirstPort + Range; candidate++)
        {
            if (IsFree(candidate))
            {
                return candidate;
            }
        }
        throw new IOException($"No free port on 127.0.0.1 from {FirstPort} to {FirstPort + Range - 1}");
    }

    /// <summary>Whether the port can be bound on 127.0.0.1 right now.</summary>
    private static bool IsFree(int port)
    {
        // A listener is started and stopped at once; the port is only known to be free at this
        // moment.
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
            // Stopped in every case, so the check itself never keeps the port.
            listener.Stop();
        }
    }
}
