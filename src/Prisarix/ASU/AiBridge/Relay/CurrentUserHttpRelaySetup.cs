/*
 * Supplies the HTTP relay settings for the current user, all fixed at construction. These are the
 * relay executable under Mcp beside this assembly, the default relay folder, a marker name taken
 * from the current user's SID and a 20-second ready timeout.
 */
using System;
using System.IO;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Utils;
namespace Prisarix.ASU.AiBridge.Relay
{
    [Component]
    public sealed class CurrentUserHttpRelaySetup : IHttpRelaySetup
    {
        public string Installed { get; } = Path.Combine(
            Path.GetDirectoryName(typeof(CurrentUserHttpRelaySetup).Assembly.Location) ?? string.Empty,
            "Mcp",
            "AsuMcp.exe");
        public string Folder { get; } = HttpRelayFiles.DefaultFolder();
        public string MarkerName { get; } = HttpRelayFiles.MarkerNameFor(BridgeContract.CurrentUser());
        public TimeSpan ReadyTimeout { get; } = TimeSpan.FromSeconds(20);
    }
}
