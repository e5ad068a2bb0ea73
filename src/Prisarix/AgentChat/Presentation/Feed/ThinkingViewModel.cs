using System.Globalization;
using System.Text;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Строка «думаю» (en: «thinking»): время ожидания ответа модели — от начала
/// запроса до первого показанного пояснения или текста ответа; при повторе
/// запроса — показ попытки.
/// </summary>
internal sealed class ThinkingViewModel : FeedItemViewModel {
    /// <summary>
    /// Chunks accumulate here so Text always shows the whole thinking text, not just the last
    /// piece.
    /// </summary>
    private readonly StringBuilder _streamed = new();
    private string _text = "";
    private string _title = Strings.Thinking;
    /// <summary>
    /// A new row starts active; Finish is the only place that clears it.
    /// </summary>
    private bool _isActive = true;

    /// <summary>Текст — всегда строка: не null, когда строка показана.</summary>
    public string Text {
        get => _text;
        private set => SetProperty(ref _text, value);
    }

    public bool IsActive {
        get => _isActive;
        private set => SetProperty(ref _isActive, value);
    }

    /// <summary>Заголовок строки: «думаю» либо попытка повтора.</summary>
    public string Title {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    /// <summary>Строка показывает «попытка n из m».</summary>
    internal void ShowRetry(int attempt, int attempts) {
        // The title is replaced, not appended; streamed text is kept as is.
        Title = string.Format(CultureInfo.CurrentCulture, Strings.RequestRetry, attempt, attempts);
    }

    /// <summary>Очередной кусок текста строки.</summary>
    internal void Append(string text) {
        Guard.ThrowIf.Argument.IsNull(text);

        _streamed.Append(text);
        Text = _streamed.ToString();
    }

    /// <summary>Конец выполнения запроса.</summary>
    internal void Finish() {
        IsActive = false;
    }
}
