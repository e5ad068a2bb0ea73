using System;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Отказ Markdown-слоя при отрисовке ответа: ответ и причина — показ
/// вызывается из разметки, где бросать исключения нельзя, поэтому отказ
/// перебрасывается командой.
/// </summary>
internal sealed record MarkdownFailure {
    /// <summary>
    /// Both parts are required; the exception is kept only to be written to the log.
    /// </summary>
    public MarkdownFailure(AnswerTextViewModel answer, Exception exception) {
        Guard.ThrowIf.Argument.IsNull(answer);
        Guard.ThrowIf.Argument.IsNull(exception);

        Answer = answer;
        Exception = exception;
    }

    public AnswerTextViewModel Answer { get; }

    public Exception Exception { get; }
}
