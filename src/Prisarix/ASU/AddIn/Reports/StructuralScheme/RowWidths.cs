/*
 * Converts a caller-supplied millimetre text measure into padded widths for taps and boxes, and
 * wraps captions split on " · " by starting a new line whenever adding the next part would push
 * the measure past 60 mm.
 */
using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Ширина надписей и перенос длинных подписей по разделителю: строка не длиннее 60 мм, слово не режется.
/// </summary>
internal sealed class RowWidths
{
  private readonly Func<string, double> _measure;

  /// <param name="measure">Измерение в миллиметрах плоского текста.</param>
  public RowWidths(Func<string, double> measure)
  {
    Guard.ThrowIf.Argument.IsNull(measure);
    _measure = measure;
  }

  public double TapFor(string caption)
  {
    Guard.ThrowIf.Argument.IsNull(caption);
    // Taps have a floor of 8 mm: a 2 mm caption gives 8, and a 10 mm one gives 14.
    return Math.Max(_measure(caption) + 4, 8);
  }

  public double BoxFor(string text)
  {
    Guard.ThrowIf.Argument.IsNull(text);
    return _measure(text) + 4;
  }

  public ImmutableArray<string> LinesOf(string caption)
  {
    Guard.ThrowIf.Argument.IsNull(caption);
    if (caption.Length == 0) return ImmutableArray<string>.Empty;
    var lines = ImmutableArray.CreateBuilder<string>();
    var current = string.Empty;
    foreach (var word in caption.Split(" · "))
    {
      var joined = current.Length == 0 ? word : current + " · " + word;
      // A first part that is already too long stays alone on its line, instead of an empty line
      // being emitted before it.
      if (current.Length > 0 && _measure(joined) > 60)
      {
        lines.Add(current);
        joined = word;
      }
      current = joined;
    }
    lines.Add(current);
    return lines.ToImmutable();
  }
}
