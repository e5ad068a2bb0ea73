/*
 * A drawing object for an illumination legend. It is a complex that holds an
 * IlluminationLegendGrid child, which draws the colour column, and may hold an AcadAttributeNote
 * with the level labels. Edits to Scale and Width are written to the grid, the note is resized in
 * proportion, and then the grid and note are laid out again and the grid is saved. A graphics
 * change in any child also reruns UpdateColorGrid, so the note and the grid stay aligned.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using Prisarix.Electrica;
using Math = System.Math;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

[UgoType((int)ElDevices.LtIlluminationLegend, Text = WireCommonLocalizationDictionary.WcIlluminationLegend, Version = Version, IsVisibleInUgoEditor = false), NotShowTreeInUpp]
public sealed class IlluminationLegend : AcadComplex, ISchemaObject
{
    private IlluminationLegendGrid _grid;

    public const int Version = 3;

    public IlluminationLegend(IAcadNet net) : base(net)
    {
    }

    [PropertyOrder(100), Property(Text = WireCommonLocalizationDictionary.WcLabelScale, Category = PlatformLocalizationDictionary.Geometry)]
    public double ScaleProperty
    {
        get => Grid.Scale;
        set
        {
            var grid = Grid;
            // Non-positive values, and values equal to the current scale within epsilon, are
            // ignored, so no layout or save happens.
            if (value <= 0 || DoubleExtensions.EqualsWithEpsilon(value, grid.Scale))
                return;

            var oldScale = grid.Scale;
            grid.Scale = value;

            var note = GetChild<AcadAttributeNote>();
            if (note != null && oldScale > 0)
            {
                // Example: a scale change from 1 to 2 gives a ratio of 2, which doubles the note's
                // text size and shift, so the labels keep their size relative to the grid. The
                // oldScale > 0 check prevents a division by zero.
                var scaleRatio = value / oldScale;
                note.TextSize *= scaleRatio;
                note.ShiftAboveText *= scaleRatio;
            }

            UpdateColorGrid();
            grid.SaveMe();
        }
    }

    [PropertyOrder(101), Property(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Geometry)]
    public double WidthProperty
    {
        get => Grid.Width;
        set
        {
            var grid = Grid;
            if (value <= 0 || DoubleExtensions.EqualsWithEpsilon(value, grid.Width))
                return;

            grid.Width = value;
            UpdateColorGrid();
            grid.SaveMe();
        }
    }

    [PropertyOrder(102), Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Geometry, ReadOnly = true)]
    public double HeightProperty => Grid.Height;

    /// <summary>
    /// The grid child is looked up once and then cached in _grid.
    /// </summary>
    private IlluminationLegendGrid Grid => _grid ?? (_grid = GetChild<IlluminationLegendGrid>());

    public void UpdateColorGrid()
    {
        var grid = Grid;
        var note = GetChild<AcadAttributeNote>();

        // With a note, the labels are set highest level first. The grid takes its height from the
        // note's bounding box, which also reruns UpdateGrid, and the note is then placed at the
        // grid's right edge. Without a note, only the grid is laid out again.
        if (note != null)
        {
            note.Content = grid.ReversedLevels.ToList();
            grid.SetHeightFromNote(note);
            grid.PositionNote(note);
        }
        else
        {
            grid.UpdateGrid();
        }
    }

    public override void OnChildrenGraphicsChanged()
    {
        UpdateColorGrid();
    }
}
