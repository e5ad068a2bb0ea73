using System;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>A plain caption (not a command) menu row.</summary>
public sealed record MenuLabel(string Name, Enum Text, Enum Image = null);
