/*
 * Collects per-cord cable counts for a schema thread, turns them into a multi-line label on a
 * drawable complex, and draws a workplace as a box flanked by cross columns. ThreadsData keys
 * entries by cord DbId, so merging containers sums counts and ORs thread types.
 * StructSchemaThreadComplex.SetData reads a filled container and writes one "countxname" line per
 * cord. WorkPlaceColumn.InitDefaultSizes must run before Draw or GetColumnSize, because it creates
 * the inner columns that both of those use.
 */
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Text;
using Prisarix.Extensions;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
  internal class StructSchemaThread
  {
    /// <summary>
    /// Get-only, so the container is never replaced; callers fill it through AddThreadData.
    /// </summary>
    internal ThreadsData DataContainer { get; } = new ThreadsData();

    public string Str { get; set; }
  }

  internal sealed class ThreadsData
  {
    public ScsThreadType ThreadType { get; set; }

    /// <summary>
    /// The default SortedDictionary keeps entries in ascending DbId order, so SetData lists cables
    /// by id whatever order they were added in.
    /// </summary>
    public IDictionary<int, ThreadData> CableData { get; set; } = new SortedDictionary<int, ThreadData>();

    internal sealed class ThreadData
    {
      public int Count { get; set; }

      public ScsCord Cord { get; set; }
    }

    /// <summary>
    /// The first call for an id stores this cord object, and later calls for the same id only add
    /// to Count and keep the first cord. Example: id 7 with 2, then id 7 with 3, leaves one entry
    /// with Count 5.
    /// </summary>
    internal void AddThreadData(ScsCord cord, int count)
    {
      var id = cord.DbId;

      if (!CableData.TryGetValue(id, out var value))
      {
        var threadData = new ThreadData
        {
          Cord = cord,
          Count = count
        };
        CableData.Add(id, threadData);
      }
      else
      {
        value.Count += count;
      }
    }

    /// <summary>
    /// Folds another container in entry by entry, so counts for shared ids add up; thread types are
    /// combined with bitwise OR, keeping flags from both sides.
    /// </summary>
    internal void AddThreadData(ThreadsData data)
    {

      foreach (var pair in data.CableData)
        AddThreadData(pair.Value.Cord, pair.Value.Count);

      ThreadType |= data.ThreadType;
    }
  }

  [NoteTable(Category = WireCommonLocalizationDictionary.СхемаСети, Text = ScsAddinLocalizationDictionary.СхемаСети_Трасса)]
  [UgoTypeAttribute((int)ScsDevices.StructSchemaThread, Version = Version, Text = PlatformLocalizationDictionary.Трасса)]
  public sealed class StructSchemaThreadComplex : AcadComplex
  {
    public const int Version = 4;

    [UgoProperty()]
    [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.ТипКабеля)]
    public string CableData { get; set; } = string.Empty;

    public StructSchemaThreadComplex(IAcadNet net) : base(net)
    {
    }

    protected override string GetTooltipString()
    {
      return CableData;
    }

    [NoteField(Text = ScsAddinLocalizationDictionary.СписокКабелей_Выноска_)]
    public List<string> CabelList => new(CableData.Split('\n'));

    /// <summary>
    /// Rebuilds CableData from scratch in the container's key order, with the separator added only
    /// before the second and later lines so there is no trailing newline. Example: counts 2 and 1
    /// for cords named A and B give "2xA\n1xB", and an empty container gives an empty string.
    /// </summary>
    internal void SetData(StructSchemaThread thread)
    {
      var strBuilder = new StringBuilder();
      foreach (var pair in thread.DataContainer.CableData)
      {
        if (strBuilder.Length != 0) strBuilder.Append("\n");
        strBuilder.Append($"{pair.Value.Count}x{pair.Value.Cord.Db.DbName}");
      }
      CableData = strBuilder.ToString();
    }
  }

  /// <summary>
  /// Fixed-width column made of a left cross column, a center line column and a right cross column,
  /// with a workplace box drawn under them.
  /// </summary>
  internal class WorkPlaceColumn : Column
  {
    public override bool Resizeable => false;

    public override void InitDefaultSizes()
    {
      base.InitDefaultSizes();
      // The inner columns are recreated on every call, so they pick up Column's current thread
      // sets.
      InitInnerColumns();
      _leftColumn!.InitDefaultSizes();
      _centerColumn!.InitDefaultSizes();
      _rightColumn!.InitDefaultSizes();
      // Depends on the left column's size, so it must come after the left column's
      // InitDefaultSizes.
      _centerColumn!.ColumnWidth = _leftColumn!.GetColumnSize() / 2.0;
    }
    /// <summary>
    /// Thread sets that InitInnerColumns hands to the inner columns.
    /// </summary>
    public CrossColumn Column { get; } = new();

    CentredCrossColumn? _leftColumn;
    CentredCrossColumn? _rightColumn;
    LineColumn? _centerColumn;

    void InitInnerColumns()
    {
      _leftColumn = new LeftCentredCrossColumn();
      _centerColumn = new LineColumn();
      _rightColumn = new RightCentredCrossColumn();

      // Both side columns share a bottom position of WpPosHeight + WpHeight, which is the top edge
      // of the box DrawWp places.
      _leftColumn.BottomPos = Model.Dimensions.WpHeight + Model.Dimensions.WpPosHeight;
      _rightColumn.BottomPos = Model.Dimensions.WpHeight + Model.Dimensions.WpPosHeight;

      _leftColumn.LeftThreads = Column.LeftThreads;
      // The left column uses LeftThreads on both its left and right sides, the same set the center
      // column draws, while the right column pairs LeftThreads with RightThreads.
      _leftColumn.RightThreads = Column.LeftThreads;
      _leftColumn.BottomThreads = Column.BottomThreads;
      _leftColumn.TopThreads = Column.TopThreads;
      _leftColumn.SetSchemaThreads(Column.SchemaThreadsLeft, Column.SchemaThreadsRight, Column.SchemaThreadsTop, Column.SchemaThreadsBottom);

      _rightColumn.LeftThreads = Column.LeftThreads;
      _rightColumn.BottomThreads = Column.BottomThreads;
      _rightColumn.TopThreads = Column.TopThreads;
      _rightColumn.RightThreads = Column.RightThreads;
      _rightColumn.SetSchemaThreads(Column.SchemaThreadsLeft, Column.SchemaThreadsRight, Column.SchemaThreadsTop, Column.SchemaThreadsBottom);

      _centerColumn.Threads = Column.LeftThreads;
      // Each side column is at least one workplace width wide.
      _leftColumn.MinimalWidth = Model.Dimensions.WpWidth;
      _rightColumn.MinimalWidth = Model.Dimensions.WpWidth;
    }

    /// <summary>
    /// Draws the box at the incoming point first, then chains the inner columns, each starting
    /// where the previous one returned.
    /// </summary>
    public override Point3d Draw(IAcadNet drawNet, Point3d point)
    {
      DrawWp(drawNet, point);

      point = _leftColumn!.Draw(drawNet, point);
      point = _centerColumn!.Draw(drawNet, point);
      point = _rightColumn!.Draw(drawNet, point);

      return point;
    }

    /// <summary>
    /// Builds a separate ScsSchemaBox complex holding two rectangles and three small squares
    /// between them. The lines are added in local coordinates, and the whole complex is placed
    /// through ComplexCenter. If the complex cannot be created, nothing is drawn.
    /// </summary>
    void DrawWp(IAcadNet drawNet, Point3d point)
    {
      var complex = WoObjectFactory.CreateEmptyComplex(drawNet, typeof(ScsSchemaBox));
      if (complex == null) return;

      using (var obj = complex.GetDataAccess())
      {
        var newX = point.X + Model.Dimensions.VerticalThreadDistance;
        var newY = point.Y + Model.Dimensions.WpPosHeight;
        var newPoint = new Point3d(newX, newY, point.Z);

        var point1 = new Point3d();
        // The rectangle is the left column size minus one thread spacing wide and WpHeight tall.
        // Example: left size 30 and spacing 5 give corners (0,0), (25,0), (25,h), (0,h).
        var upRX = _leftColumn!.GetColumnSize() - Model.Dimensions.VerticalThreadDistance;
        var point2 = new Point3d(upRX, 0, 0);
        var point2Y = point2.Y + Model.Dimensions.WpHeight;
        var point3 = new Point3d(point2.X, point2Y, point2.Z);
        var loLmiddleY = Model.Dimensions.WpHeight;
        var point4 = new Point3d(0, loLmiddleY, 0);

        obj.WoComplex.AddLineToComplex(point1, point2);
        obj.WoComplex.AddLineToComplex(point2, point3);
        obj.WoComplex.AddLineToComplex(point3, point4);
        obj.WoComplex.AddLineToComplex(point4, point1);

        // A quarter of the center width spaces the three squares, and a zero-width center skips
        // them.
        var wpTumblerDistance = _centerColumn!.GetColumnSize() / 4.0;

        if (!wpTumblerDistance.EqualsWithEpsilon(0.0))
        {
          // The C/40 back-off is half the square side C/20, so each square ends up centered one,
          // two and three quarters of C past the first rectangle's right edge. Example: C = 40
          // gives a spacing of 10 and a side of 2, so the first square spans edge+9 to edge+11.
          var beginPoint = _leftColumn.GetColumnSize() - (newPoint.X - point.X) - _centerColumn.GetColumnSize() / 40.0;

          var tumblerBegin = new Point3d(beginPoint, 0.0, 0.0);

          for (var i = 0; i < 3; i++)
          {
            tumblerBegin = new Point3d(tumblerBegin.X + wpTumblerDistance, tumblerBegin.Y, tumblerBegin.Z);

            var x1 = tumblerBegin.X + _centerColumn.GetColumnSize() / 20.0;
            var tumblerEnd1 = new Point3d(x1, tumblerBegin.Y, tumblerBegin.Z);

            obj.WoComplex.AddLineToComplex(tumblerBegin, tumblerEnd1);

            var y2 = tumblerEnd1.Y + _centerColumn.GetColumnSize() / 20.0;
            var tumblerEnd2 = new Point3d(tumblerEnd1.X, y2, tumblerEnd1.Z);

            obj.WoComplex.AddLineToComplex(tumblerEnd2, tumblerEnd1);

            var x = tumblerEnd2.X - _centerColumn.GetColumnSize() / 20.0;
            var tumblerEnd3 = new Point3d(x, tumblerEnd2.Y, tumblerEnd2.Z);

            obj.WoComplex.AddLineToComplex(tumblerEnd2, tumblerEnd3);
            obj.WoComplex.AddLineToComplex(tumblerBegin, tumblerEnd3);
          }
        }

        // Переписываем координаты полки.
        var newUppX = point1.X + _leftColumn.GetColumnSize() + _centerColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance;
        // The shift is L + C - VTD; adding newPoint's own VTD offset puts the copy L + C to the
        // right of the incoming point.
        point1 = new Point3d(newUppX, point1.Y, point1.Z);

        newUppX = point2.X + _leftColumn.GetColumnSize() + _centerColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance;
        point2 = new Point3d(newUppX, point2.Y, point2.Z);

        newUppX = point3.X + _leftColumn.GetColumnSize() + _centerColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance;
        point3 = new Point3d(newUppX, point3.Y, point3.Z);

        newUppX = point4.X + _leftColumn.GetColumnSize() + _centerColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance;
        point4 = new Point3d(newUppX, point4.Y, point4.Z);

        obj.WoComplex.AddLineToComplex(point1, point2);
        obj.WoComplex.AddLineToComplex(point2, point3);
        obj.WoComplex.AddLineToComplex(point3, point4);
        obj.WoComplex.AddLineToComplex(point4, point1);


        // Places the complex one thread spacing right of and WpPosHeight above the incoming point.
        obj.WoComplex.ComplexCenter = newPoint;
      }
      complex.Save();
    }

    public override double GetColumnSize()
    {
      // Valid only after InitDefaultSizes, since the inner columns are null until then.
      return _leftColumn!.GetColumnSize() + _centerColumn!.GetColumnSize() + _rightColumn!.GetColumnSize();
    }
  }

  [UgoType((int)ScsDevices.SchemaWorkPlace, Version = Version, Text = "ScsSchemaWorkPlace")]
  public sealed class ScsSchemaWorkPlace : AcadComplex
  {
    public const int Version = 4;

    public ScsSchemaWorkPlace(IAcadNet net) : base(net)
    {
    }
  }
}
