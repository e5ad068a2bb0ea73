using System.Threading;
using System.Windows.Controls;

namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// Grid splitter whose position (the sizes of the rows or columns on its two sides) the window
/// keeps between runs. A splitter is known by its name; an unnamed one by its place in the walk
/// over the window, which numbers the unnamed splitters afresh for each save and load.
/// </summary>
public class SaveGridSplitter : GridSplitter
{
  private static int _createdCount;

  /// <summary>
  /// Whether the position of the splitter is kept.
  /// </summary>
  public bool SaveSplitter { get; set; } = true;

  /// <summary>
  /// Key of the splitter in the saved file: its name, or for an unnamed splitter the next number
  /// of the current walk. It is read once per splitter in each walk.
  /// </summary>
  public string InstId => !string.IsNullOrEmpty(Name)
    ? Name
    : nameof(SaveGridSplitter) + Interlocked.Increment(ref _createdCount);

  /// <summary>
  /// Starts the numbering of the unnamed splitters again; called before each save and load.
  /// </summary>
  public static void ResetCreatedCount()
  {
    Interlocked.Exchange(ref _createdCount, 0);
  }
}
