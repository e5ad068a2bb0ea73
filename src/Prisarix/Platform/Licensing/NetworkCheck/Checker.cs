/*
 * Asks other computers on the local networks whether they already use a license key. For each IPv4
 * address of every non-loopback interface, it binds a UDP socket to that address on the answer
 * port. It then broadcasts the key with this client's id to the listening port and waits for a
 * one-byte reply. A Used reply on any interface ends the search with true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using JetBrains.Annotations;
using Prisarix.Platform.Licensing.Terms;

namespace Prisarix.Platform.Licensing.NetworkCheck;

public sealed class Checker(IBinarySerializer serializer, Guid currentClientId) : IChecker
{
    private readonly IBinarySerializer _serializer = serializer;

    /// <summary>
    /// Send failures are swallowed, and the Receive that follows then times out.
    /// </summary>
    private void SendKey(string licenseKey, UdpClient client)
    {
        try
        {
            var broadcast = new IPEndPoint(IPAddress.Broadcast, Constants.Port);
            var msg       = new NetworkMesage { ClientId = CurrentClientId, Key = licenseKey };
            var msgs      = _serializer.Serialize(msg);
            client.Send(msgs, msgs.Length, broadcast);
        }
        catch
        {
        }
    }

    private Guid CurrentClientId { get; } = currentClientId;

    public bool Check([NotNull] string key)
    {
        var ips = GetIPsOfAllNetworkInterfaces();

        foreach (var ip in ips)
        {
            try
            {
                using var client = new UdpClient { ExclusiveAddressUse = false };
                // Receive waits at most 5000 ms per address, so n addresses with no replies take
                // about n × 5 s.
                client.Client.ReceiveTimeout = 5000;
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);

                var ep = new IPEndPoint(ip, Constants.CheckAnswerPort);
                client.Client.Bind(ep);

                SendKey(key, client);

                IPEndPoint server = null;
                // Only the first datagram per address is read. A NotUsed reply from one computer
                // moves on to the next address without waiting for other computers.
                var        bytes  = client.Receive(ref server);

                Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}]ReceiveAnswer");

                // Only a single byte counts as an answer.
                if (bytes.Length != 1)
                {
                    continue;
                }

                Trace.WriteLine($"{bytes[0]}");

                if (bytes[0] == (byte)UsedOnAnotherComputerResult.Used)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Timeouts and bind failures end up here, and the loop moves on to the next
                // address.
                Trace.WriteLine($"[{DateTime.Now.TimeOfDay}][{CurrentClientId}]{e.Message}");
            }
        }

        // No interfaces, no reply, or no Used reply all mean the key is not in use.
        return false;
    }

    [NotNull]
    private static List<IPAddress> GetIPsOfAllNetworkInterfaces()
    {
        var ips = new List<IPAddress>();

        foreach (var interf in NetworkInterface.GetAllNetworkInterfaces().Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback))
        {
            var uipac = interf.GetIPProperties().UnicastAddresses;
            ips.AddRange(uipac.Select(i => i.Address).Where(a => a.AddressFamily == AddressFamily.InterNetwork));
        }

        return ips;
    }
}
