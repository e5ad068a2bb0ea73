/*
 * Registers a CAD command that opens the chat settings through the injected chat service, and it
 * can run outside a project like the chat command.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.ASU.AiChat.CadCommand;

/// <summary>
/// Команда, открывающая настройки чата. Доступна и вне проекта.
/// </summary>
[CadCommand, InvokeOutsideProject]
public sealed class ShowAiSettings : ICadCommand
{
    private const string CommandName = "ASU_AI_SETTINGS";

    private readonly IAsuChat _chat;

    public ShowAiSettings(IAsuChat chat)
    {
        Guard.ThrowIf.Argument.IsNull(chat);
        _chat = chat;
    }

    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CreatePallete;

    /// <summary>
    /// Delegates directly, so any exception thrown by ShowSettings reaches whoever invoked the
    /// command.
    /// </summary>
    public void Invoke() => _chat.ShowSettings();
}
