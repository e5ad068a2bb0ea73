using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// One request/response per connection, one JSON line each way. Newline works as the frame
/// delimiter because <see cref="BridgeJson"/> always serializes without indentation. The single
/// place any of it is decided — every other type touches the protocol through these rules.
/// </summary>
public static class BridgeContract {
    /// <summary>
    /// Upper bound for one line. Protects the host's RAM against a malformed client.
    /// </summary>
    public const int MaxMessageBytes = 8 * 1024 * 1024;

    /// <summary>
    /// Short, because an absent host should surface as unavailable instead of stalling the agent.
    /// </summary>
    public static TimeSpan ConnectTimeout { get; } = TimeSpan.FromSeconds(2);

    public static TimeSpan ResponseTimeout { get; } = TimeSpan.FromSeconds(60);

    public static SecurityIdentifier CurrentUser() {
        // Under Unix (the add-in's library under Mono) the SID of the Unix user stands for the
        // Windows identity, which has none there.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT) {
            return new SecurityIdentifier(CurrentUserKey());
        }
        using WindowsIdentity identity = WindowsIdentity.GetCurrent();
        // Every pipe name is derived from this SID, so relay and host must run as the same user to
        // meet.
        return identity.User
               ?? throw new InvalidOperationException("The current Windows identity has no SID");
    }

    /// <summary>
    /// The value of <see cref="CurrentUser"/>, which names the pipe and the relay's marker. Where no
    /// Windows identity exists (a run under Unix, where the SID types are not supported), the Unix
    /// user id in the SID form of the Unix-user authority (<c>S-1-22-1-uid</c>), so that the relay
    /// and the add-in of one account still meet.
    /// </summary>
    public static string CurrentUserKey() =>
        Environment.OSVersion.Platform == PlatformID.Win32NT
            ? CurrentUser().Value
            : "S-1-22-1-" + getuid();

    [DllImport("libc")]
    private static extern uint getuid();
}
