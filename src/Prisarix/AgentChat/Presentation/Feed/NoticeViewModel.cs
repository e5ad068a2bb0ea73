/*
 * Turns a journal notice entry into a read-only feed row. The factory picks a title string by
 * notice kind, copies the entry's detail unchanged and flags whether the notice reports a problem.
 * The constructor is private, so From is the only way to build one.
 */
using System.ComponentModel;

using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Уведомление в ленте: заголовок и дополнительный текст — подробности ошибки
/// или внесённое изменение, не обязательно показываемые.
/// </summary>
internal sealed class NoticeViewModel : FeedItemViewModel {
    private NoticeViewModel(string title, string detail, bool isProblem) {
        Title = title;
        Detail = detail;
        IsProblem = isProblem;
    }

    public string Title { get; }

    public string Detail { get; }

    /// <summary>Уведомление об ошибке — не о внесённом пользователем изменении.</summary>
    public bool IsProblem { get; }

    internal static NoticeViewModel From(NoticeEntry entry) {
        Guard.ThrowIf.Argument.IsNull(entry);

        // Each of the eight known kinds maps to its own title string; any other value, such as an
        // integer cast to NoticeKind, throws InvalidEnumArgumentException carrying that number.
        string title = entry.Kind switch {
            NoticeKind.AnswerStopped => Strings.NoticeAnswerStopped,
            NoticeKind.AnswerFailed => Strings.NoticeAnswerFailed,
            NoticeKind.Refused => Strings.NoticeRefused,
            NoticeKind.OutputLimitReached => Strings.NoticeOutputLimitReached,
            NoticeKind.ContextWindowExceeded => Strings.NoticeContextWindowExceeded,
            NoticeKind.SummaryFailed => Strings.NoticeSummaryFailed,
            NoticeKind.EmptyReply => Strings.NoticeEmptyReply,
            NoticeKind.InstructionsChanged => Strings.NoticeInstructionsChanged,
            _ => throw new InvalidEnumArgumentException(
                nameof(entry), (int)entry.Kind, typeof(NoticeKind)),
        };

        // AnswerStopped and InstructionsChanged are the only non-problem kinds; every other kind,
        // for example AnswerFailed or EmptyReply, sets IsProblem to true.
        bool isProblem = entry.Kind is not (NoticeKind.AnswerStopped or NoticeKind.InstructionsChanged);

        return new NoticeViewModel(title, detail: entry.Detail, isProblem);
    }
}
