/*
 * Serializable payload that Checker broadcasts: the sender's client id and the license key.
 */
using System;

namespace Prisarix.Platform.Licensing.NetworkCheck;

[Serializable]
internal sealed class NetworkMesage
{
    public Guid ClientId { get; set; }

    public string Key { get; set; }
}
