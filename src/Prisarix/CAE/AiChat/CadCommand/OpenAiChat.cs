/*
 * Registers the BIM_AI_CHAT CAD command, which may run outside a project and opens the injected
 * chat window when invoked.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Utils;

namespace Prisarix.CAE.AiChat.CadCommand;

/// Команда BIM_AI_CHAT: открывает чат с ИИ
[CadCommand]
[InvokeOutsideProject]
public sealed class OpenAiChat : ICadCommand
{
    private const string CommandName = "BIM_AI_CHAT";

    private readonly IAiChat _chat;

    public OpenAiChat(IAiChat chat)
    {
        // The null check runs at construction, so Invoke can call the chat without a check of its
        // own.
        Guard.ThrowIf.Argument.IsNull(chat);

        _chat = chat;
    }

    public string? Group => "CWP_TOOLBAR_CMDS";

    public string Name => CommandName;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Radio;

    public void Invoke() => _chat.Show();
}
