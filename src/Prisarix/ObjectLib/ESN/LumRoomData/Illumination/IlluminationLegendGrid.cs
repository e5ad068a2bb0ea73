/*
 * The colour column of the legend, drawn as a dot field. SetSnapshot copies the levels from the
 * IlluminationItems in ascending order into two lists that run in parallel: Illuminations and
 * Colors, with colours stored as ARGB ints. UpdateGrid turns these lists into one cell per level,
 * stacked downward from Position, with the highest level on top. Width and Height are stored
 * unscaled and multiplied by Scale at layout time. SetHeightFromNote and PositionNote fit the
 * column to the label note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Electrica;
using Math = System.Math;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

[UgoType((int)ElDevices.LtIlluminationLegendDotField, Text = WireCommonLocalizationDictionary.WcIlluminationLegendGrid, Version = Version, IsVisibleInUgoEditor = false)]
public sealed class IlluminationLegendGrid : AcadDotField, IIlluminationLegendGrid
{
    public const int Version = 3;

    [UgoProperty]
    public string SchemeName { get; set; } = string.Empty;

    /// <summary>
    /// Both lists are matched by index and are in ascending order after SetSnapshot. UpdateGrid
    /// tolerates a Colors list that is shorter than Illuminations.
    /// </summary>
    private List<double> _illuminations = new();
    private List<int> _colors = new();

    [UgoProperty]
    public double Width { get; set; } = 500;

    [UgoProperty]
    public double Height { get; set; } = 200;

    [UgoProperty]
    public double Scale { get; set; } = 1.0;

    public IlluminationLegendGrid(IAcadNet net) : base(net)
    {
    }

    [UgoProperty]
    public List<double> Illuminations
    {
        get => _illuminations;
        set
        {
            // Null is rejected, so the other members can use the list without a null check.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _illuminations = value;
        }
    }

    [UgoProperty]
    public List<int> Colors
    {
        get => _colors;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _colors = value;
        }
    }

    public void SetSnapshot(IReadOnlyList<IlluminationItem> items, string schemeName)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));

        SchemeName = schemeName ?? string.Empty;
        // Only the copied values are sorted. The caller's list keeps its order.
        var sorted = items.OrderBy(i => i.Illumination);
        var count = items.Count;
        Illuminations = new List<double>(count);
        Colors = new List<int>(count);

        foreach (var item in sorted)
        {
            Illuminations.Add(item.Illumination);
            Colors.Add(item.IlluminationColor.ToArgb());
        }

        UpdateGrid();
    }

    /// <summary>
    /// Labels run from the highest level down, the same order as the cells in UpdateGrid, so label
    /// i sits beside cell i. Example: [100, 300, 500] yields labels for 500, 300 and 100.
    /// </summary>
    public IEnumerable<string> ReversedLevels =>
        Illuminations.AsEnumerable().Reverse().Select(v => string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcDoubleLabeled), v));

    public void SetHeightFromNote(AcadAttributeNote note)
    {
        Guard.ThrowIf.Argument.IsNull(note, nameof(note));

        note.GetBoundBox(out var minPoint, out var maxPoint);
        // The note's vertical extent is in drawing units, and dividing it by Scale stores it
        // unscaled. Example: a note 60 high at scale 2 gives Height 30, and UpdateGrid then spans
        // 30 × 2 = 60.
        var totalHeight = Math.Abs(maxPoint.Y - minPoint.Y);

        // A zero-height note or a non-positive scale leaves Height unchanged and does not lay out
        // the grid again.
        if (totalHeight <= 0 || Scale <= 0) return;

        Height = totalHeight / Scale;
        UpdateGrid();
    }

    public void PositionNote(AcadAttributeNote note)
    {
        Guard.ThrowIf.Argument.IsNull(note, nameof(note));

        // Places the note at the grid's right edge and bottom edge, using the scaled size and
        // keeping Position's Z.
        note.Position = new Utils.Point3d.Point3d(
            Position.X + Width * Scale,
            Position.Y - Height * Scale,
            Position.Z);
    }

    public void UpdateGrid()
    {
        TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcIlluminationLegendGridTitle);
        var itemCount = Illuminations.Count;
        if (itemCount == 0)
        {
            // With no levels, the dot field is cleared with empty data and the layout fields are
            // not touched.
            SetData(new List<Utils.Point3d.Point3d>(), new List<string>(), new List<int>(), new List<int>(), new List<int>());
            return;
        }

        var dotSize = Width * Scale;
        // Each level gets an equal share of the scaled height. Example: Width 500, Height 200,
        // Scale 1 and 4 levels give cells 500 wide and 50 high.
        var dotHeight = Height * Scale / itemCount;
        FieldMode = DotFieldMode.FixedSymmetry;
        DotSize = dotSize;
        DotHeight = dotHeight;
        BorderVisibility = true;

        var points = new List<Utils.Point3d.Point3d>(itemCount);
        var rList = new List<int>(itemCount);
        var gList = new List<int>(itemCount);
        var bList = new List<int>(itemCount);

        // The first point is the centre of the top cell, half a cell right of and below Position,
        // which acts as the top-left corner.
        double x = Position.X + dotSize / 2;
        double y = Position.Y - dotHeight / 2;

        // Walking from the last index of the ascending lists puts the largest illumination in the
        // top cell. Each step moves y one cell down.
        for (int i = itemCount - 1; i >= 0; i--)
        {
            points.Add(new Utils.Point3d.Point3d(x, y, 0));
            // A level with no stored colour gets the components of CwColor.None.
            var color = i < Colors.Count ?
                CwColor.ConvertIntToColor(Colors[i]) :
                CwColor.None;

            rList.Add(color.R);
            gList.Add(color.G);
            bList.Add(color.B);
            y -= dotHeight;
        }

        // The cells carry no text. The level values are shown by the legend's note.
        var labels = Enumerable.Repeat(string.Empty, itemCount).ToList();
        SetData(points, labels, rList, gList, bList);
    }
}
