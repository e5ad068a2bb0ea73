/*
 * Chooses a loopback TCP port by briefly binding a TcpListener to it, trying the stored port first
 * and then 47380 through 47479 in order. A port counts as free only at the moment of the probe,
 * because the listener is stopped before the caller binds. If every port in the range is taken, an
 * IOException is thrown.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Prisarix.ASU.Mcp;

public static class PortPicker
{
    public const int FirstPort = 47380;
    public const int Range = 100;

    /// <summary>
    /// The stored port if it is still free, otherwise the first free one in the range.
    /// </summary>
    public static int Pick(int? stored)
    {
        if (stored is { } previous && IsFree(previous))
        {
            return previous;
        }

        for (var port = FirstPort; port < FirstPort + Range; port++)
        {
            if (IsFree(port))
            {
                return port;
            }
        }

        throw new IOException($"No free port on 127.0.0.1 from {FirstPort} to {FirstPort + Range - 1}");
    }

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
            listener.Stop();
        }
    }
}
