/*
 * Registers the BIM_AI_SETTINGS CAD command, which opens the chat on its settings section. It uses
 * the same toolbar group and Radio type as BIM_AI_CHAT and may also run outside a project.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Utils;

namespace Prisarix.CAE.AiChat.CadCommand;

/// Команда BIM_AI_SETTINGS: открывает чат на разделе настроек
[CadCommand]
[InvokeOutsideProject]
public sealed class OpenAiSettings : ICadCommand
{
    private const string CommandName = "BIM_AI_SETTINGS";

    private readonly IAiChat _chat;

    public OpenAiSettings(IAiChat chat)
    {
        Guard.ThrowIf.Argument.IsNull(chat);

        _chat = chat;
    }

    public string? Group => "CWP_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Radio;

    /// <summary>
    /// Opening the settings is left to the chat itself; this command only calls ShowSettings.
    /// </summary>
    public void Invoke() => _chat.ShowSettings();
}
