using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Общее для строк дерева кабелей: меню строк и фабрика строк.
/// </summary>
internal sealed record CableTreeServices(CommandMenu Menu, CableRowFactory Rows);
