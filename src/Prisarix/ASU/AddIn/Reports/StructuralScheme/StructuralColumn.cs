/*
 * Builds and draws the column under a cabinet box. Of splits the part's link rows into chunks that
 * fit the field height and makes one column per chunk, with later chunks titled as continuations.
 * Draw outlines the box with its title and stacks the rows downward from the field top. It then
 * runs a trunk line from the box bottom to the tap of the last row that hangs on the trunk.
 */
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Полоса ящика шкафа.
/// </summary>
internal sealed class StructuralColumn
{
  private StructuralColumn(StructuralPart part, StructuralPart? host, string title, bool isContinuation,
                           ImmutableArray<LinkRow> rows, double boxWidth)
  {
    Part = part;
    Host = host;
    Title = title;
    IsContinuation = isContinuation;
    Rows = rows;
    BoxWidth = boxWidth;
    // Rows are drawn 4 mm right of the box edge. For example, a 20 mm box with rows of extent 10
    // and 30 gives max(14, 34, 20) = 34.
    Width = rows.Select(row => 4 + row.Extent).Append(boxWidth).Max();
    Depth = rows.Sum(row => row.Height);
  }

  public StructuralPart Part { get; }
  public StructuralPart? Host { get; }
  private string Title { get; }

  /// <summary>Продолжение шкафа после деления по высоте поля.</summary>
  public bool IsContinuation { get; }

  /// <summary>Подвешена ли полоса к порту родительского шкафа.</summary>
  public bool JoinsHost => !IsContinuation && Host is not null && Part.HostPort.Length > 0;
  private ImmutableArray<LinkRow> Rows { get; }

  /// <summary>Ширина ящика.</summary>
  public double BoxWidth { get; }

  /// <summary>Ширина полосы целиком.</summary>
  public double Width { get; }

  /// <summary>Суммарная высота строк полосы.</summary>
  public double Depth { get; }

  /// <param name="fieldHeight">Высота поля под ящиками.</param>
  public static ImmutableArray<StructuralColumn> Of(StructuralPart part, StructuralPart? host, double fieldHeight, FieldRows rows)
  {
    Guard.ThrowIf.Argument.IsNull(part);
    Guard.ThrowIf.Argument.IsNull(rows);
    var continuation = string.Format(
      AsuAddinLocalizationDictionary.Продолжение_0_.GetLocalizedString(), part.Title);
    return Chunks(rows.Of(part), fieldHeight)
      .Select((chunk, index) =>
      {
        var title = index == 0 ? part.Title : continuation;
        // Each box is at least 20 mm wide. Continuation titles are measured on their own, so a
        // continuation box can be wider than the first one.
        return new StructuralColumn(part, host, title, index > 0, chunk, Math.Max(rows.BoxFor(title), 20));
      })
      .ToImmutableArray();
  }

  /// <summary>
  /// Exit spacing is capped at 3 mm. For example, a 20 mm box with 9 exits gives min(3, 18/9) = 2.
  /// </summary>
  public double ExitPitch(int exits) => Math.Min(3, (BoxWidth - 2) / exits);

  public void Draw(SheetCanvas canvas, double left, TierGeometry geometry, double textHeight)
  {
    Guard.ThrowIf.Argument.IsNull(canvas);
    Guard.ThrowIf.Argument.IsNull(geometry);
    canvas.Rectangle(left, geometry.BoxBottom, left + BoxWidth, geometry.BoxTop);
    canvas.Label(left + 2, (geometry.BoxTop + geometry.BoxBottom) / 2, Title, textHeight, RpAlign.RpLeftVCenter);
    var x = left + 4;
    var y = geometry.FieldTop;
    double? lastTap = null;
    foreach (var row in Rows)
    {
      row.Draw(canvas, x, y, textHeight);
      if (row.HangsOnTrunk) lastTap = row.TapOf(y);
      y -= row.Height;
    }
    if (lastTap is { } tap) canvas.Line(x, geometry.BoxBottom, x, tap);
  }

  private static ImmutableArray<ImmutableArray<LinkRow>> Chunks(ImmutableArray<LinkRow> rows, double fieldHeight)
  {
    var pages = ImmutableArray.CreateBuilder<ImmutableArray<LinkRow>>();
    var page = ImmutableArray.CreateBuilder<LinkRow>();
    var height = 0.0;
    for (var index = 0; index < rows.Length; index++)
    {
      var row = rows[index];
      // A row that needs a follower also reserves the next row's height. The chunk then breaks
      // before it rather than between it and the row after it.
      var need = row.Height + (row.NeedsFollower && index + 1 < rows.Length ? rows[index + 1].Height : 0);
      // A chunk always takes at least one row, even a row taller than the whole field.
      if (page.Count > 0 && height + need > fieldHeight)
      {
        pages.Add(page.ToImmutable());
        page.Clear();
        height = 0;
        // A row with a header repeats that header at the top of the new chunk.
        if (row.Header is { } header)
        {
          page.Add(header);
          height += header.Height;
        }
      }
      page.Add(row);
      height += row.Height;
    }
    pages.Add(page.ToImmutable());
    return pages.ToImmutable();
  }
}
