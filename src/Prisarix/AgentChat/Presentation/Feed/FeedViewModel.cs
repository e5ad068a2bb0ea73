using System;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Лента беседы: вопросы, ответы, пояснения, вызовы инструментов, сводки и
/// уведомления — в порядке журнала, плюс строки, появляющиеся во время ответа
/// и становящиеся частью журнала при его сохранении.
/// </summary>
internal sealed class FeedViewModel : ViewModel, IAnswerObserver, IAnswerQuestions {
    private readonly Conversation _conversation;
    private readonly ObservableCollection<FeedItemViewModel> _items = [];
    private readonly EntryRows _rows;
    private readonly FeedServices _services;
    private bool _isEmpty;

    public WaitingMessagesViewModel Waiting { get; } = new();

    internal FeedViewModel(Conversation conversation, int markdownNestingDepth, bool developerMode, FeedServices services) {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(services);

        _conversation = conversation;
        _services = services;
        // Developer mode picks one line per tool call and also shows thinking text; otherwise
        // consecutive calls are grouped into one row.
        IToolCallRows calls = developerMode ? new ToolCallLines(_items) : new ToolCallGroups(_items);
        _rows = new(_items, markdownNestingDepth, calls, developerMode, Waiting);
        Items = new(_items);
        OpenLinkCommand = new RelayCommand<string>(OpenLink, IsWebLink, services.OnCommandFailed);
        OpenImageCommand = new RelayCommand<ImageViewModel>(OpenImage, _ => true, services.OnCommandFailed);
        MarkdownFailedCommand = new RelayCommand<MarkdownFailure>(ShowAsPlainText, _ => true, services.OnCommandFailed);

        // Replaying the journal builds the same rows that live appends would, so a reopened
        // conversation matches what was streamed.
        foreach (JournalEntry entry in conversation.Entries) {
            entry.Accept(_rows);
        }
        // After replay no call can still be running, so calls left running by an interrupted
        // session are shown as not run.
        calls.MarkRunningNotRun();
        // IsEmpty is set directly before subscribing, since replay changes are not observed.
        _isEmpty = _items.Count == 0;

        // Subscriptions come after replay so journal entries are not applied twice; both are
        // undone in FreeManagedResources.
        _items.CollectionChanged += OnItemsChanged;
        conversation.EntryAppended += OnEntryAppended;
    }

    /// <summary>Строки ленты, отделённые от деталей отрисовки.</summary>
    public ReadOnlyObservableCollection<FeedItemViewModel> Items { get; }

    /// <summary>Лента пуста: интерфейс показывает приглашение написать сообщение.</summary>
    public bool IsEmpty {
        get => _isEmpty;
        private set => SetProperty(ref _isEmpty, value);
    }

    /// <summary>Открытие ссылки из текста ответа, если это ссылка на сайт.</summary>
    public ICommand OpenLinkCommand { get; }

    /// <summary>Открытие изображения, оказавшегося внутри вопроса.</summary>
    public ICommand OpenImageCommand { get; }

    /// <summary>Отказ Markdown-слоя при отрисовке ответа: интерфейс показывает
    /// текст обычным шрифтом, причина пишется в журнал.</summary>
    public ICommand MarkdownFailedCommand { get; }

    /// <summary>Ответ завершён: остаются записи уже существующих строк; строки
    /// несостоявшегося хода убираются.</summary>
    public void EndAnswer() {
        _rows.RemoveUnfinished();
    }

    /// <summary>
    /// Запрос к модели выполняется: появляется строка «думаю» в начале —
    /// до первого символа ответа.
    /// </summary>
    public void OnRequestStarted() {
        _rows.StartThinking();
    }

    /// <summary>Очередной кусок текста ответа: строка растёт, не мигая.</summary>
    public void OnTextDelta(string text) {
        Guard.ThrowIf.Argument.IsNull(text);

        _rows.AppendText(text);
    }

    /// <summary>
    /// Очередной кусок пояснения перед вызовом инструментов: только строка
    /// «размышляю» (без текста — если его не показывают).
    /// </summary>
    public void OnThinkingDelta(string text) {
        Guard.ThrowIf.Argument.IsNull(text);

        _rows.AppendThinking(text);
    }

    /// <summary>
    /// Запрос к модели повторяется: строка «размышление» показывает попытку;
    /// набранное в ней — не считать записью журнала.
    /// </summary>
    public void OnRequestRetry(int attempt, int attempts) {
        _rows.ShowRetry(attempt, attempts);
    }

    /// <summary>
    /// Спросить подтверждение вызова инструмента: строка с кнопками «Да»/«Нет»
    /// внутри ленты.
    /// </summary>
    public Task<bool> ConfirmCallAsync(ToolConfirmation confirmation, CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull(confirmation);

        // The row itself resolves the task when the user answers or the token is cancelled; the
        // caller awaits it.
        var row = Add(new ConfirmationViewModel(confirmation, _services.OnCommandFailed, cancellationToken));

        return row.Answer;
    }

    /// <summary>
    /// Превышен лимит вызовов инструментов: строка с кнопками «Продолжить»/
    /// «Остановиться» внутри ленты.
    /// </summary>
    public Task<bool> ContinueAfterCallLimitAsync(int callCount, CancellationToken cancellationToken) {
        var row = Add(new CallLimitViewModel(callCount, _services.OnCommandFailed, cancellationToken));

        return row.Answer;
    }

    /// <summary>Сообщения, ожидающие отправки, — к очередному ответу.</summary>
    public ImmutableArray<Question> TakeWaitingMessages() {
        return Waiting.TakeForAnswer();
    }

    protected override void FreeManagedResources() {
        _conversation.EntryAppended -= OnEntryAppended;
        _items.CollectionChanged -= OnItemsChanged;
        // The feed owns every row, so disposing the feed disposes each row it still holds.
        foreach (var item in _items) {
            item.Dispose();
        }
        Waiting.Dispose();
    }

    /// <summary>Запись в списке всех строк, вместе с владением.</summary>
    private T Add<T>(T item) where T : FeedItemViewModel {
        _items.Add(item);
        return item;
    }

    /// <summary>Может ли ссылка быть открыта в браузере: только http и https.</summary>
    private static bool IsWebLink(string? link) {
        // Only absolute http and https links pass; relative links and other schemes such as file
        // keep the command disabled.
        return Uri.TryCreate(link, UriKind.Absolute, out Uri? uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    private void OpenLink(string link) {
        // Safe to parse as absolute because the command runs only when IsWebLink accepted the same
        // string.
        _services.Browser.Open(new(link, UriKind.Absolute));
    }

    private void ShowAsPlainText(MarkdownFailure failure) {
        failure.Answer.ShowPlain();
        _services.Log.Write($"The answer is shown as plain text: markdown failed: {failure.Exception}");
    }

    private void OpenImage(ImageViewModel item) {
        try {
            string file = Path.Combine(_services.ImageFolder, item.Image.GetFileName());
            // An existing file with the same name is reused rather than rewritten, so repeated
            // opens do not write the bytes again.
            if (!File.Exists(file)) {
                Directory.CreateDirectory(_services.ImageFolder);
                File.WriteAllBytes(file, item.Image.Data.ToArray());
            }
            _services.FileViewer.Open(file);
        } catch (Exception exception) {
            _services.Log.Write($"The image was not opened: {exception}");
            _services.ShowStatus(Strings.ImageOpenFailed);
        }
    }

    private void OnEntryAppended(object? sender, JournalEntryEventArgs args) {
        args.Entry.Accept(_rows);
    }

    private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs _) {
        IsEmpty = _items.Count == 0;
    }

    /// <summary>Переводит запись журнала в строки ленты.</summary>
    private sealed class EntryRows : IJournalEntryVisitor {
        private readonly ObservableCollection<FeedItemViewModel> _items;
        private readonly int _markdownNestingDepth;
        private readonly IToolCallRows _calls;
        private readonly bool _showsThinkingText;
        private readonly WaitingMessagesViewModel _waiting;
        private AnswerTextViewModel? _streaming;
        private ThinkingViewModel? _thinking;

        public EntryRows(ObservableCollection<FeedItemViewModel> items, int markdownNestingDepth,
            IToolCallRows calls, bool showsThinkingText, WaitingMessagesViewModel waiting) {

            Guard.ThrowIf.Argument.IsNull(items);
            Guard.ThrowIf.Argument.IsNull(calls);
            Guard.ThrowIf.Argument.IsNull(waiting);

            _items = items;
            _markdownNestingDepth = markdownNestingDepth;
            _calls = calls;
            _showsThinkingText = showsThinkingText;
            _waiting = waiting;
        }

        /// <summary>Показанный текст ответа. Первый не пробельный символ убирает
        /// строку «думаю».</summary>
        public void AppendText(string text) {
            Guard.ThrowIf.Argument.IsNull(text);
            // Leading whitespace before the first visible character creates no answer row and
            // keeps the thinking row.
            if (_streaming is null && string.IsNullOrWhiteSpace(text)) {
                return;
            }

            // The first visible text ends the thinking row: removed if it collected no text,
            // otherwise kept and marked finished.
            FinishThinking();
            if (_streaming is null) {
                _streaming = new("", _markdownNestingDepth);
                _items.Add(_streaming);
            }
            _streaming.Append(text);
        }

        /// <summary>Строка «думаю»: запрос к модели выполняется.</summary>
        public ThinkingViewModel StartThinking() {
            if (_thinking is null) {
                _thinking = new();
                _items.Add(_thinking);
            }

            return _thinking;
        }

        /// <summary>Показанное пояснение. Та же строка, что и в ожидании ответа.</summary>
        public void AppendThinking(string text) {
            Guard.ThrowIf.Argument.IsNull(text);
            ThinkingViewModel thinking = StartThinking();
            if (_showsThinkingText) {
                thinking.Append(text);
            }
        }

        /// <summary>
        /// Повтор запроса: на месте очередной попытки — строка «размышление»,
        /// показывающая её; набранное предыдущими попытками убирается.
        /// </summary>
        public void ShowRetry(int attempt, int attempts) {
            // Text and thinking typed by the failed attempt are dropped before the retry is shown.
            RemoveUnfinished();
            StartThinking().ShowRetry(attempt, attempts);
        }

        public void Visit(ConversationStarted started) {
        }

        public void Visit(ModelSelectedEntry entry) {
        }

        public void Visit(UserMessageEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            _waiting.Delivered();
            _items.Add(QuestionViewModel.From(entry.Text, entry.Attachments));
        }

        public void Visit(AssistantMessageEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            // A saved turn with blank text leaves no answer row, though its tool calls are still
            // added below.
            if (string.IsNullOrWhiteSpace(entry.Turn.Text)) {
                Remove(_streaming);
            } else if (_streaming is null) {
                _items.Add(new AnswerTextViewModel(entry.Turn.Text, _markdownNestingDepth));
            } else {
                _streaming.Finish(entry.Turn.Text);
            }
            // The streaming row now belongs to the journal, so later cleanup must not remove it.
            _streaming = null;
            RemoveThinking();

            foreach (ToolUse toolUse in entry.Turn.ToolUses) {
                _calls.Add(toolUse);
            }
        }

        public void Visit(ToolResultEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            _calls.Complete(entry);
        }

        /// <summary>Расход ответа — отдельной строкой. Расход продолжения:
        /// строка прежнего расхода дополняется, не создаётся вторая.</summary>
        public void Visit(UsageEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            // Usage of one answer is merged into its last row and moved to the end, so the feed
            // holds one usage row per answer, placed after its latest rows.
            UsageViewModel? line = _items.OfType<UsageViewModel>().LastOrDefault(row => row.Answer == entry.Answer);
            if (line is null) {
                line = new(entry.Answer);
            } else {
                _items.Remove(line);
            }
            line.Add(entry);
            _items.Add(line);
        }

        public void Visit(NoticeEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            // A notice ends the turn, so its unsaved rows are removed first.
            RemoveUnfinished();
            _items.Add(NoticeViewModel.From(entry));
        }

        public void Visit(SummaryEntry entry) {
            Guard.ThrowIf.Argument.IsNull(entry);

            _items.Add(new SummaryViewModel(entry.Text));
        }

        /// <summary>
        /// Убирает строки несостоявшегося хода, не появившиеся в журнале, —
        /// незавершённые текст и строка «думаю». Расход может быть строкой и до
        /// сохранения (продолжение по лимиту вызовов) — такие строки остаются.
        /// </summary>
        public void RemoveUnfinished() {
            Remove(_streaming);
            _streaming = null;
            RemoveThinking();
        }

        private void FinishThinking() {
            if (_thinking?.Text.Length == 0) {
                RemoveThinking();
            } else {
                _thinking?.Finish();
            }
        }

        private void RemoveThinking() {
            Remove(_thinking);
            _thinking = null;
        }

        private void Remove(FeedItemViewModel? item) {
            // Only rows still in the feed are disposed, so a second call with the same row does
            // nothing.
            if (item is not null && _items.Remove(item)) {
                item.Dispose();
            }
        }
    }
}
