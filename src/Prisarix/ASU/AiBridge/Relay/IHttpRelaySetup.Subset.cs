/*
 * Settings for the HTTP relay: its executable path, folder, marker name and readiness timeout.
 */
using System;

namespace Prisarix.ASU.AiBridge.Relay
{
    public interface IHttpRelaySetup
    {
        string Installed { get; }
        string Folder { get; }
        string MarkerName { get; }
        TimeSpan ReadyTimeout { get; }
    }
}
