using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// One context-menu command of the editor: its group and the menu item itself.
/// </summary>
public sealed record MenuEntry(CommandGroup Group, ContextMenuCommandItem Item);
