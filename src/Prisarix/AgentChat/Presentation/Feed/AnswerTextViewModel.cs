using System;
using System.Text;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// The answer of one activity of the feed (Designs/08) while it is written and once it is there: the whole answer is
/// rendered as markdown or shown as plain text, depending on whether it nests deeper than the markdown nesting limit,
/// or once plain text has been forced for the rest of the activity.
/// </summary>
internal sealed class AnswerTextViewModel : FeedItemViewModel
{
  /// <summary>
  /// The most digits an ordered list marker of CommonMark may carry (CommonMark §5.2).
  /// </summary>
  private const int MaxListNumberDigits = 9;

  /// <summary>The nesting limit under which this answer may render as markdown.</summary>
  private readonly int _markdownNestingDepth;

  /// <summary>
  /// Every word the activity carried, however it was split. The limit must decide on the answer as a whole and not on
  /// the last slice, because a slice may continue a line that an earlier slice began.
  /// </summary>
  private readonly StringBuilder _streamed = new();

  private string _text;
  private bool _isMarkdown;
  private bool _isPlainForced;

  internal AnswerTextViewModel(string text, int markdownNestingDepth)
  {
    ArgumentNullException.ThrowIfNull(text, nameof(text));

    _markdownNestingDepth = markdownNestingDepth;

    _text = text;
    // The first text decides without the forced flag, which starts false.
    _isMarkdown = NestingDepth(text) <= markdownNestingDepth;

    // The constructor text counts as the first slice, so later Appends continue it.
    _streamed.Append(text);
  }

  /// <summary>The text of the answer, exactly as written.</summary>
  public string Text
  {
    get => _text;

    private set
    {
      if (SetProperty(ref _text, value)) OnPropertyChanged(nameof(MarkdownText));
    }
  }

  /// <summary>Whether <see cref="Text"/> renders as markdown.</summary>
  public bool IsMarkdown
  {
    get => _isMarkdown;

    private set
    {
      if (SetProperty(ref _isMarkdown, value)) OnPropertyChanged(nameof(MarkdownText));
    }
  }

  /// <summary>The text a markdown panel holds: the answer itself, empty once the answer is not one (Designs/08).</summary>
  public string MarkdownText => IsMarkdown ? Text : "";

  /// <summary>Adds a finished slice of an answer that is still arriving.</summary>
  internal void Append(string text)
  {
    ArgumentNullException.ThrowIfNull(text, nameof(text));

    _streamed.Append(text);

    // Re-measures the whole accumulated text on each slice, so a line split across slices is
    // judged as one; the cost grows with the answer.
    Show(_streamed.ToString());
  }

  /// <summary>Shows the answer once it is complete, in case the last slice never arrived.</summary>
  internal void Finish(string text)
  {
    ArgumentNullException.ThrowIfNull(text, nameof(text));

    // Finish replaces the text but leaves _streamed as it was.
    Show(text);
  }

  /// <summary>Forces the plain panel for the rest of the activity, whatever the limit says (Designs/08).</summary>
  internal void ShowPlain()
  {
    _isPlainForced = true;

    // Once forced, Show keeps IsMarkdown false even for shallow text.
    IsMarkdown = false;
  }

  private void Show(string text)
  {
    // IsMarkdown is set before Text, so a markdown panel never receives a too-deep text.
    IsMarkdown = !_isPlainForced && NestingDepth(text) <= _markdownNestingDepth;

    Text = text;
  }

  /// <summary>
  /// How deep in block quote and list markers the answer nests. A conservative reading rather than a parser: every
  /// marker at the start of a line counts as one level.
  /// </summary>
  private static int NestingDepth(string text)
  {
    var depth = 0;
    var index = 0;

    while (index < text.Length)
    {
      var end = text.IndexOf('\n', index);

      if (end < 0) end = text.Length;

      depth = Math.Max(depth, LineDepth(text, index, end));

      // Skips the newline; a trailing '\n' ends the loop without an empty line.
      index = end + 1;
    }

    return depth;
  }

  private static int LineDepth(string text, int start, int end)
  {
    var depth = 0;
    var index = start;

    while (index < end && text[index] is '\t' or ' ') index++;

    // Markers are counted in a row, with any spaces or tabs between them, e.g. "> > -" counts three.
    while (MarkerEnd(text, index, end) is >= 0 and var next)
    {
      depth++;

      index = next;

      while (index < end && text[index] is '\t' or ' ') index++;
    }

    return depth;
  }

  /// <summary>The end of one marker at <paramref name="index"/> — a block quote or a list item (CommonMark §5.1–5.2) — or -1 when none begins there.</summary>
  private static int MarkerEnd(string text, int index, int end)
  {
    if (index >= end) return -1;

    if (text[index] == '>') return index + 1;

    var next = index;

    if (text[index] is '*' or '+' or '-')
    {
      next++;
    }
    else
    {
      while (next < end && next - index < MaxListNumberDigits && text[next] is >= '0' and <= '9') next++;

      if (next == index || next >= end || text[next] is not (')' or '.')) return -1;

      next++;
    }

    // A marker needs a space, tab, carriage return or the line end after it, so "-5" or "1.5" does
    // not count.
    return next == end || text[next] is '\t' or '\r' or ' ' ? next : -1;
  }
}
