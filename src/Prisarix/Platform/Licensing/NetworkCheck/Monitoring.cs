/*
 * Listens on the broadcast port for keys that other instances announce. For each one it replies
 * with a single byte saying whether this instance holds the same key. Receiving is a chain of
 * asynchronous BeginReceive calls: each callback handles one datagram and then re-arms the
 * receive. StopMonitoring closes the socket, which ends the chain, because both steps return once
 * the client is null. _syncRoot guards all socket state.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Prisarix.Platform.Licensing.Terms;

namespace Prisarix.Platform.Licensing.NetworkCheck;

internal sealed class Monitoring(IBinarySerializer serializer, Guid currentClientId, bool checkLocal) : IDisposable
{
    private readonly IBinarySerializer _serializer = serializer;
    private readonly object            _syncRoot = new();

    private UdpClient _client;
    private bool      _disposed;

    /// <summary>
    /// Binding failures are swallowed and leave _client null. StartListening then does nothing
    /// until a later call succeeds.
    /// </summary>
    private void InitUdpClient()
    {
        lock (_syncRoot)
        {
            if (_client != null)
            {
                return;
            }

            try
            {
                _client = new UdpClient { ExclusiveAddressUse = false };
                _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);

                // Bound to all addresses so that broadcasts arriving on any interface are
                // received.
                var ep = new IPEndPoint(IPAddress.Any, Constants.Port);
                _client.Client.Bind(ep);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// When false, datagrams coming from this host's own IPv4 addresses are ignored.
    /// </summary>
    public bool CheckLocal { get; set; } = checkLocal;

    private Guid CurrentClientId { get; } = currentClientId;

    private string LicenseKey { get; set; }

    /// <summary>
    /// Sets the key to answer for before the socket starts receiving. While already running, a call
    /// only replaces the key.
    /// </summary>
    public void StartMonitoring(string key)
    {
        LicenseKey = key;
        InitUdpClient();
        StartListening();
    }

    private void StartListening()
    {
        lock (_syncRoot)
        {
            if (_client == null || _disposed)
            {
                return;
            }

            Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}]StartListening");

            _client.BeginReceive(Receive, null);
        }
    }

    /// <summary>
    /// Process runs first, so the next receive is armed only after this datagram has been answered.
    /// Datagrams are therefore handled one at a time.
    /// </summary>
    private void Receive(IAsyncResult ar)
    {
        Process(ar);
        StartListening();
    }

    private void Process(IAsyncResult ar)
    {
        lock (_syncRoot)
        {
            if (_client == null || _disposed)
            {
                return;
            }

            // Any failure is dropped silently. This includes EndReceive on a socket closed by
            // StopMonitoring and a payload that does not deserialize.
            try
            {
                var ip    = new IPEndPoint(IPAddress.Broadcast, Constants.Port);
                // EndReceive overwrites ip with the sender's endpoint, which is where the answer
                // is sent.
                var bytes = _client.EndReceive(ar, ref ip);

                Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}]Receive: {bytes.Length}");

                if (!CheckLocal && IsLocalIp(ip.Address))
                {
                    return;
                }

                var msg = _serializer.Deserialize<NetworkMesage>(bytes);
                if (msg == null)
                {
                    return;
                }

                // Broadcasts carrying this instance's own id are skipped, so a client never
                // reports its own key as used.
                if (msg.ClientId == CurrentClientId)
                {
                    return;
                }

                var answer = GetAnswer(msg);

                SendAnswer(ip.Address, answer);
            }
            catch
            {
            }
        }
    }

    private void SendAnswer(IPAddress address, UsedOnAnotherComputerResult answer)
    {
        try
        {
            using var client = new UdpClient();
            var       ip     = new IPEndPoint(address, Constants.CheckAnswerPort);
            // The answer enum goes out as one byte, which matches the single-byte check in
            // Checker.
            var       bytes  = new byte[] { Convert.ToByte(answer) };

            Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}]SendAnswer: {answer} to {address}");

            client.Send(bytes, bytes.Length, ip);
        }
        catch (Exception e)
        {
            Trace.WriteLine("[SendAnswer]" + e.Message);
        }
    }

    private bool IsLocalIp(IPAddress ip)
    {
        // Host addresses are looked up again for every datagram this method checks.
        var host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (var hostAdress in host.AddressList)
        {
            if (hostAdress.AddressFamily == AddressFamily.InterNetwork && hostAdress.Equals(ip))
            {
                return true;
            }
        }

        return false;
    }

    private UsedOnAnotherComputerResult GetAnswer(NetworkMesage msg)
    {
        Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}][Receive] Key: {msg.Key}, ClientID: {msg.ClientId}");

        // Until a key has been set, no key counts as used.
        if (string.IsNullOrWhiteSpace(LicenseKey))
        {
            return UsedOnAnotherComputerResult.NotUsed;
        }

        // Comparison is ordinal and case-sensitive.
        if (msg.Key != LicenseKey)
        {
            return UsedOnAnotherComputerResult.NotUsed;
        }

        return UsedOnAnotherComputerResult.Used;
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        StopMonitoring();

        // Set only after stopping, so later callbacks see either a null client or the disposed
        // flag.
        _disposed = true;
    }

    public void StopMonitoring()
    {
        lock (_syncRoot)
        {
            if (_client == null)
            {
                return;
            }

            try
            {
                _client.Close();
                _client.Dispose();
            }
            catch
            {
                //NOP
            }
            finally
            {
                // Cleared even if Close throws, so that InitUdpClient can create a fresh socket
                // later.
                _client = null;
            }
        }
    }
}
