/*
 * Registers a CAD command that opens the chat panel through the injected chat service, and its
 * attributes let it run even when no project is open.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.ASU.AiChat.CadCommand;

/// <summary>
/// Команда, открывающая панель чата. Доступна и вне проекта.
/// </summary>
[CadCommand, InvokeOutsideProject]
public sealed class ShowAiChat : ICadCommand
{
    private const string CommandName  = "ASU_AI_CHAT";

    private readonly IAsuChat _chat;

    public ShowAiChat(IAsuChat chat)
    {
        // A null chat is rejected here, so Invoke can call it without a check.
        Guard.ThrowIf.Argument.IsNull(chat);
        _chat = chat;
    }

    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CreatePallete;

    public void Invoke() => _chat.Show();
}
