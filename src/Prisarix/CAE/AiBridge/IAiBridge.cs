/*
 * IAiBridge starts and stops the bridge and reports whether it is running. IExternalAccess turns
 * external access on, synchronously or asynchronously, turns it off, restores it at start, and
 * raises Changed.
 */
using System;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Relay;

namespace Prisarix.CAE.AiBridge;

public interface IAiBridge
{
    bool IsRunning { get; }
    bool Start();
    void Stop();
}

public interface IExternalAccess
{
    bool IsOn { get; }
    RelayRunning? Relay { get; }
    HttpRelayStart TurnOn();
    Task<HttpRelayStart> TurnOnAsync();
    void TurnOff();
    void RestoreAtStart();
    event EventHandler? Changed;
}
