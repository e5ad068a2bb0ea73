using System.Runtime.CompilerServices;

// The chat's Avalonia views (Prisarix.AgentChat.Palette) are built as their own assembly over the internal view models of this library.
[assembly: InternalsVisibleTo("Prisarix.AgentChat.Palette")]
