using System.Runtime.CompilerServices;

// The chat's Avalonia views (080) are built as their own assembly over the internal view models of this part.
[assembly: InternalsVisibleTo("Prisarix.AgentChat.Palette")]
