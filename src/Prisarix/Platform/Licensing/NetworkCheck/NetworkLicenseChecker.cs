/*
 * Pairs a Monitoring and a Checker under one freshly generated client id, so this instance ignores
 * its own broadcasts.
 */
using System;
using Prisarix.Platform.Licensing.Terms;

namespace Prisarix.Platform.Licensing.NetworkCheck;

internal sealed class NetworkLicenseChecker : IDisposable
{
    private readonly Monitoring _monitoring;
    private readonly Checker    _checker;

    public NetworkLicenseChecker(IBinarySerializer serializer, bool checkLocal = false)
    {
        CurrentClientId = Guid.NewGuid();
        _monitoring     = new Monitoring(serializer, CurrentClientId, checkLocal);
        _checker        = new Checker(serializer, CurrentClientId);
    }

    private Guid CurrentClientId { get; }

    public void Dispose()
    {
        _monitoring.Dispose();
    }

    /// <summary>
    /// Stops answering, asks the network about the key, then answers again for that key. Returns
    /// true when another computer reported the key as in use.
    /// </summary>
    public bool CheckAndStartMonitoring(string key)
    {
        _monitoring.StopMonitoring();
        var result = _checker.Check(key);
        _monitoring.StartMonitoring(key);
        return result;
    }
}
