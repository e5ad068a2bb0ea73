/*
 * A UI-type CAD command, available outside a project, that opens the note settings through the
 * injected note service.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Настройки текстовок на плане.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class NoteConfig : ICadCommand
{
    private readonly INoteService _noteService;

    public NoteConfig(INoteService noteService) =>
        _noteService = noteService;

    public string Group => "CW_TOOLBAR_CMDS";

    public string Name => "CW_NOTE_CONFIG";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    /// <summary>
    /// Showing the configuration is entirely the service's job, and the command returns when
    /// ShowConfig returns.
    /// </summary>
    public void Invoke() => _noteService.ShowConfig();
}
