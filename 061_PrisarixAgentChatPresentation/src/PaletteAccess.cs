using System.Runtime.CompilerServices;

// The chat's Avalonia views (080) are built as their own assembly over the internal view models of this part.
[assembly: InternalsVisibleTo("Prisarix.AgentChat.Palette")]

// The tests reach the chat's internal classes. Written here because the build makes no assembly info of its own, so
// the InternalsVisibleTo item of the library's project file is not applied.
[assembly: InternalsVisibleTo("Prisarix.Tests")]
