using Prisarix.Utils;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Вертикальная разметка раздела: сколько уровней связей помещается над ящиками шкафов
/// и какие связи уходят в поле под ними.
/// </summary>
internal sealed class SectionGeometry
{
  /// <summary>Наибольшее число дуговых этажей.</summary>
  private const int MostArcs = 14;

  private const int FieldRowsKept = 4;

  /// <param name="top">Верхняя координата раздела до дуг.</param>
  public SectionGeometry(double top, int moduleLevels, ImmutableArray<LinkLevel> links)
  {
    var arcLevels = Math.Min(moduleLevels, MostArcs);
    // Fixed vertical budget: 6 mm per arc floor plus one, then 8+3+6+48+65 mm of box and sheet
    // bands; e.g. 3 arc levels give 24+130 = 154 mm.
    var floors = (arcLevels + 1) * 6.0 + 8 + 3 + 6 + 48 + 65;
    var fieldHeight = top - 6 - floors;
    // Each link level needs 10 mm of field; the count is capped by the highest level present, and
    // an empty link set caps it at 0.
    var levels = Math.Clamp((int)(fieldHeight / 10), 0, links.Select(link => link.Level).DefaultIfEmpty().Max());
    // Levels up to the cap are drawn as arcs over the boxes; every deeper level goes to the field,
    // so each link lands in exactly one list.
    LinksOverBoxes = links.Where(link => link.Level <= levels).ToImmutableArray();
    LinksInField = links.Where(link => link.Level > levels).Select(link => link.Link).ToImmutableArray();
    Top = top;
    // Field height is recomputed by TierGeometry from the chosen level count, not taken from the
    // rough estimate above.
    FieldHeight = new TierGeometry(top, arcLevels, levels).FieldHeight;
  }

  /// <summary>Связи, уровни которых помещаются над ящиками.</summary>
  public ImmutableArray<LinkLevel> LinksOverBoxes { get; }

  /// <summary>Связи, не поместившиеся над ящиками и ушедшие в поле.</summary>
  public ImmutableArray<CabinetLink> LinksInField { get; }

  /// <summary>Верхняя координата раздела до дуг.</summary>
  public double Top { get; }

  /// <summary>Высота поля под ящиками.</summary>
  public double FieldHeight { get; }
}
