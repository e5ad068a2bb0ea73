using System.Runtime.CompilerServices;

// The tests build the chat's windows over folders of their own (ChatWindows, PaletteHost, the views).
[assembly: InternalsVisibleTo("Prisarix.Tests")]
