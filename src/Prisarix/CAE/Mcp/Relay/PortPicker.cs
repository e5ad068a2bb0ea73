using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// The listener's port: the one the stored state already names when it is
/// still free, or else the first free port from <see cref="FirstPort"/>.
/// </summary>
/// <remarks>
/// A port is only probed here: another program can still take it before the
/// relay binds it, and the bind is what settles it.
/// </remarks>
public static class PortPicker {
    /// <summary>The first port of the search.</summary>
    public const int FirstPort = 47380;

    /// <summary>The search spans this many ports from <see cref="FirstPort"/>.</summary>
    public const int Range = 100;

    /// <param name="stored">The port a stored state already names, when there is one.</param>
    /// <returns>The port to listen on.</returns>
    /// <exception cref="IOException">
    /// No port of the range is free.
    /// </exception>
    public static int Pick(int? stored) {
        // The stored port is tried before the range, so it may lie outside 47380 to 47479.
        if (stored is { } port && IsFree(port)) {
            return port;
        }
        for (int candidate = FirstPort; candidate < FirstPort + Range; candidate++) {
            if (IsFree(candidate)) {
                return candidate;
            }
        }
        // With 100 ports the last one tried is 47479.
        throw new IOException($"No free port on 127.0.0.1 from {FirstPort} to {FirstPort + Range - 1}");
    }

    /// <remarks>
    /// The listener is stopped again at once, in every outcome: the relay
    /// binds the port itself only afterwards.
    /// </remarks>
    private static bool IsFree(int port) {
        TcpListener listener = new(IPAddress.Loopback, port);
        try {
            // A port that another program holds makes Start throw; that is the only failure
            // treated as busy.
            listener.Start();
            return true;
        }
        catch (SocketException) {
            return false;
        }
        finally {
            // Stopped in every outcome so the probe never holds the port the relay binds next.
            listener.Stop();
        }
    }
}
