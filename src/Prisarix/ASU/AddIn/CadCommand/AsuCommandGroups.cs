using System.Diagnostics.CodeAnalysis;

namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary>
/// Группы АСУ
/// </summary>
[ExcludeFromCodeCoverage]
public static class AsuCommandGroups
{
    /// <summary>
    /// Группы команд, которые будут расположены на панели инструментов
    /// </summary>
    public const string Toolbar = nameof(AsuCommandGroupId.CWP_ASU_TOOLBAR_CMDS);

    /// <summary>
    /// Группы команд, которые будут расположены в контекстном меню
    /// </summary>
    public const string ContextMenu = nameof(AsuCommandGroupId.CONTEXT_MENU_COMMANDS);
}
