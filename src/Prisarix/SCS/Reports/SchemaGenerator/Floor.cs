/*
 * Builds and draws a structured-cabling schema as a stack of horizontal floor bands. A Model owns
 * Floors, and each Floor holds a row of columns: pipe columns first, then a pipe-box line, a box
 * column and a workplace column. Model.Draw must run its steps in a fixed order. It publishes the
 * static Dimensions, resets default sizes, then equalizes box, workplace and pipe widths across
 * floors. Only after that does it draw each floor, placing each one FloorHeight above the last.
 * Threads are flag bits 0 to 6 of ScsThreadType, and each bit maps to a horizontal row, a
 * schema-thread slot and a layer index.
 */
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
    /// <summary>
    /// One horizontal band of the schema, with its own fixed columns and any number of pipe columns
    /// that Model later aligns with the pipe columns of other floors.
    /// </summary>
    sealed class Floor
    {
        #region Constructors

        /// <summary>
        /// _columns starts with the pipe-box line, the box column and the workplace column, in that
        /// order, so InitDefaultSizes reaches all three; pipe columns are appended later.
        /// </summary>
        public Floor()
        {
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
            PipeBoxLine = new LineColumn();
            _columns.Add((Column)PipeBoxLine);
            FloorBoxColumn = new FloorBoxColumn();
            _columns.Add((Column)FloorBoxColumn);
            FloorWorkPlaceColumn = new FloorWorkPlaceColumn();
            _columns.Add((Column)FloorWorkPlaceColumn);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The new column goes into both lists: _columns lets InitDefaultSizes reset it, and
        /// _pipeColumns keeps its index so Model can match it with the same-index pipe column on
        /// other floors.
        /// </summary>
        public FloorPipeColumn AddPipeColumn()
        {
            FloorPipeColumn addedColumn = new FloorPipeColumn();
            _pipeColumns.Add(addedColumn);
            _columns.Add((Column)addedColumn);
            return addedColumn;
        }

        #endregion

        #region Properties

        public Column[] Columns => _columns.ToArray();

        public FloorPipeColumn[] FloorPipeColumns => _pipeColumns.ToArray();

        public FloorBoxColumn FloorBoxColumn { get; }

        public FloorWorkPlaceColumn FloorWorkPlaceColumn { get; }

        public LineColumn PipeBoxLine { get; set; }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Draws the pipe columns from left to right, then the floor outline and the fixed columns
        /// to their right, and returns the start point of the next floor above.
        /// </summary>
        public Point3d Draw(IAcadNet drawNet, Point3d point)
        {
            Point3d startFloorPoint = point;

            // Each pipe column returns the point shifted right by its width, so the columns sit
            // side by side and point ends at their right edge.
            point = _pipeColumns.Aggregate(point, (current, floorPipeColumn) => floorPipeColumn.Draw(drawNet, current));
            // The outline covers only the line, box and workplace columns, because each pipe
            // column draws its own bounds; with widths 20, 100 and 60 the rectangle is 180 wide.
            DrawFloorBounds(drawNet, point, PipeBoxLine.ColumnWidth + BoxColumnSize + WorkPlaceColumnSize);

            point = PipeBoxLine.Draw(drawNet, point);
            point = FloorBoxColumn.Draw(drawNet, point);
            FloorWorkPlaceColumn.Draw(drawNet, point);

            // The X coordinate returns to the floor's start, so the floors stack vertically, with
            // each one FloorHeight higher than the last.
            double addY = startFloorPoint.Y + Model.Dimensions.FloorHeight;
            return new Point3d(startFloorPoint.X, addY, startFloorPoint.Z);
        }
        
        /// <summary>
        /// Draws a closed rectangle size wide and FloorHeight tall as a single complex placed at
        /// point; nothing is drawn if the factory returns no complex.
        /// </summary>
        private void DrawFloorBounds(IAcadNet drawNet, Point3d point, double size)
        {
            IAcadComplex complex = _woObjectFactory.CreateEmptyComplex(drawNet, typeof(AcadComplex));
            if (complex == null) return;
            using (IObjectData dataAccess = complex.GetDataAccess())
            {
                double floorSize = Model.Dimensions.FloorHeight;

                // The corners are relative to the complex origin: for size 180 and height 50 they
                // are (0,0), (180,0), (180,50) and (0,50), joined in that order.
                Point3d pointXTop = new Point3d(size, 0, 0);
                Point3d pointYTop = new Point3d(0, floorSize, 0);
                Point3d vertexTop = new Point3d(pointXTop.X, pointXTop.Y + floorSize, pointXTop.Z);

                dataAccess.WoComplex.AddLineToComplex(new Point3d(), pointXTop);
                dataAccess.WoComplex.AddLineToComplex(pointXTop, vertexTop);
                dataAccess.WoComplex.AddLineToComplex(vertexTop, pointYTop);
                dataAccess.WoComplex.AddLineToComplex(pointYTop, new Point3d());
                dataAccess.WoComplex.ComplexCenter = point;
            }
        }
        
        private double CalcBoxColumnSize()
        {
            return FloorBoxColumn.GetColumnSize();
        }

        private double CalcWpColumnSize()
        {
            return FloorWorkPlaceColumn.GetColumnSize();
        }

        #endregion

        public double BoxColumnSize => CalcBoxColumnSize();

        public double WorkPlaceColumnSize => CalcWpColumnSize();

        /// <summary>
        /// The box column only grows; Model calls this with the largest size across floors so every
        /// floor ends up equal to the widest one.
        /// </summary>
        public void SetBoxColumnSize(double size)
        {
            if (BoxColumnSize < size)
                FloorBoxColumn.SetSize(size);
        }

        /// <summary>
        /// Like the box case, this only grows; a floor already at or above size is left alone.
        /// </summary>
        public void SetWpColumnSize(double size)
        {
            if (WorkPlaceColumnSize < size)
                FloorWorkPlaceColumn.SetSize(size);
        }
        
        /// <summary>
        /// PipeBoxLine's width is overwritten after its own InitDefaultSizes has set
        /// DefaultLineColumnWidth, so this order is needed for PipeBoxDistance to win.
        /// </summary>
        public void InitDefaultSizes()
        {
            foreach (Column column in _columns)
                column.InitDefaultSizes();
            PipeBoxLine.ColumnWidth = Model.Dimensions.PipeBoxDistance;
        }
        
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly List<Column> _columns = new List<Column>();
        private readonly List<FloorPipeColumn> _pipeColumns = new List<FloorPipeColumn>();
    }

    /// <summary>
    /// Container of box and line columns drawn left to right; its width is the sum of its children.
    /// </summary>
    internal sealed class FloorBoxColumn : FloorColumn
    {
        public override bool Resizeable => true;

        internal BoxColumn AddBoxColumn()
        {
            BoxColumn addedColumn = new BoxColumn();
            _columns.Add(addedColumn);
            return addedColumn;
        }

        public override Point3d Draw(IAcadNet drawNet, Point3d point)
        {
            foreach (Column column in _columns)
                point = column.Draw(drawNet, point);
            return point;
        }
        
        /// <summary>
        /// Grows the total width by widening the last resizeable LineColumn. For a total of 100,
        /// that line at 20 and a target of 130, the line becomes 130 - 100 + 20 = 50. If there is
        /// no such line, nothing changes.
        /// </summary>
        public void SetSize(double size)
        {
            for (int i = _columns.Count - 1; i >= 0; i--)
            {
                if (!_columns[i].Resizeable) continue;
                if (_columns[i] is LineColumn lineColumn)
                {
                    size -= GetColumnSize();
                    size += lineColumn.GetColumnSize();
                    lineColumn.ColumnWidth = size;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Base for columns made of child columns, which are drawn and sized in insertion order.
    /// </summary>
    abstract class FloorColumn : Column
    {
        protected readonly List<Column> _columns = new List<Column>();

        public Column[] Columns => _columns.ToArray();

        public CrossColumn AddCrossColumn()
        {
            CrossColumn addedColumn = new CrossColumn();
            _columns.Add(addedColumn);
            return addedColumn;
        }

        public LineColumn AddLineColumn()
        {
            LineColumn addedColumn = new LineColumn();
            _columns.Add(addedColumn);
            return addedColumn;
        }

        /// <summary>
        /// An empty container gives 0.
        /// </summary>
        public override double GetColumnSize()
        {
            double result = 0;
            foreach (Column column in _columns)
                result += column.GetColumnSize();
            return result;
        }

        public override void InitDefaultSizes()
        {
            foreach (Column column in _columns)
                column.InitDefaultSizes();
        }
    }

    /// <summary>
    /// Vertical pipe column whose width depends on how many thread indices it must carry. Vertical
    /// threads sit at positions set by the list order, and horizontal rows sit at positions set by
    /// the thread bit.
    /// </summary>
    internal sealed class FloorPipeColumn : CrossColumn
    {
        /// <summary>
        /// Sorted thread bit numbers. The position i sets the vertical offset VerticalThread1Pos +
        /// VerticalThreadDistance*i, and the value sets the horizontal row. It is null until
        /// SetThreadsDict runs, and the Draw*Threads loops need it set whenever any threads are
        /// present.
        /// </summary>
        private List<int> _threadsDict;
        private readonly IWoObjectFactory _woObjectFactory;

        #region Constructors

        public FloorPipeColumn()
        {
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
        }

        #endregion

        /// <summary>
        /// Returns the point shifted right by ColumnWidth so the next column starts at this
        /// column's right edge.
        /// </summary>
        public override Point3d Draw(IAcadNet drawNet, Point3d point)
        {
            if (WoObjectFactory == null) return point;
            DrawColumnBounds(drawNet, point);
            DrawThreads(drawNet, point);
            return new Point3d(point.X + ColumnWidth, point.Y, point.Z);
        }

        /// <summary>
        /// Width starts at 0; SetThreadsDict later computes it from VerticalThread1Pos, so this
        /// must run first.
        /// </summary>
        public override void InitDefaultSizes()
        {
            base.InitDefaultSizes();
            ColumnWidth = 0;
            VerticalThread1Pos = Model.Dimensions.VerticalThread1PosInPipe;
        }

        #region Private methods

        /// <summary>
        /// Each top thread starts at the floor's top edge and runs down to its horizontal row. For
        /// FloorHeight 100, HorizontalThread1Pos 10, distance 5 and bit 2, the offset is -100 + 10
        /// + 10 = -80.
        /// </summary>
        protected override void DrawTopThreads(IAcadNet drawNet, Point3d point)
        {
            if (TopThreads != ScsThreadType.None)
            {
                for (int i = 0; i < _threadsDict.Count; i++)
                {
                    int dict = _threadsDict[i];
                    // Math.Pow(2, dict) turns bit number dict into its flag value, for example 3
                    // becomes 8.
                    if ((TopThreads & (ScsThreadType)Math.Pow(2, dict)) != 0)
                    {
                        double cornerStart = Model.Dimensions.FloorHeight;
                        double x = point.X + VerticalThread1Pos
                                           + Model.Dimensions.VerticalThreadDistance * i;
                        double y = point.Y + cornerStart;
                        Point3d threadStart = new Point3d(x, y, point.Z);

                        double xAdd = -cornerStart + HorizontalThread1Pos
                                      + Model.Dimensions.HorizontalThreadDistance * dict;
                        Point3d addPoint = new Point3d(0, xAdd, 0);

                        DrawThread(drawNet, threadStart, addPoint, SchemaThreadsTop[dict], dict);
                    }
                }
            }
        }

        /// <summary>
        /// Each bottom thread starts at BottomPos and runs up to its row; for BottomPos 0,
        /// HorizontalThread1Pos 10, distance 5 and bit 1, it rises by 15.
        /// </summary>
        protected override void DrawBottomThreads(IAcadNet drawNet, Point3d point)
        {
            if (BottomThreads != ScsThreadType.None)
            {
                for (int i = 0; i < _threadsDict.Count; i++)
                {
                    int dict = _threadsDict[i];
                    if ((BottomThreads & (ScsThreadType)Math.Pow(2, dict)) != 0)
                    {
                        double x = point.X + VerticalThread1Pos
                                           + Model.Dimensions.VerticalThreadDistance * i;
                        double y = point.Y + BottomPos;
                        Point3d threadStart = new Point3d(x, y, point.Z);

                        double xAdd = HorizontalThread1Pos - BottomPos
                                      + Model.Dimensions.HorizontalThreadDistance * dict;
                        Point3d addPoint = new Point3d(0, xAdd, 0);

                        DrawThread(drawNet, threadStart, addPoint, SchemaThreadsBottom[dict], dict);
                    }
                }
            }
        }

        /// <summary>
        /// Each right thread starts at the right edge on its row and runs left to its vertical line
        /// at VerticalThread1Pos + VerticalThreadDistance*i.
        /// </summary>
        protected override void DrawRightThreads(IAcadNet drawNet, Point3d point)
        {
            if (RightThreads != ScsThreadType.None)
            {
                for (int i = 0; i < _threadsDict.Count; i++)
                {
                    int dict = _threadsDict[i];
                    if ((RightThreads & (ScsThreadType)Math.Pow(2, dict)) != 0)
                    {
                        double x = point.X + ColumnWidth;
                        double y = point.Y + HorizontalThread1Pos
                                           + Model.Dimensions.HorizontalThreadDistance * dict;
                        Point3d threadStart = new Point3d(x, y, point.Z);

                        double xAdd = ColumnWidth - VerticalThread1Pos
                                          - Model.Dimensions.VerticalThreadDistance * i;
                        Point3d addPoint = new Point3d(-xAdd, 0, 0);

                        DrawThread(drawNet, threadStart, addPoint, SchemaThreadsRight[dict], dict);
                    }
                }
            }
        }

        /// <summary>
        /// Each left thread starts at the left edge on its row and runs right by the same offset to
        /// its vertical line.
        /// </summary>
        protected override void DrawLeftThreads(IAcadNet drawNet, Point3d point)
        {
            if (LeftThreads != ScsThreadType.None)
            {
                for (int i = 0; i < _threadsDict.Count; i++)
                {
                    int dict = _threadsDict[i];
                    if ((LeftThreads & (ScsThreadType)Math.Pow(2, dict)) != 0)
                    {
                        double y = point.Y + HorizontalThread1Pos
                                           + Model.Dimensions.HorizontalThreadDistance * dict;
                        Point3d threadStart = new Point3d(point.X, y, point.Z);

                        double xAdd = +VerticalThread1Pos + Model.Dimensions.VerticalThreadDistance * i;
                        Point3d addPoint = new Point3d(xAdd, 0, 0);

                        DrawThread(drawNet, threadStart, addPoint, SchemaThreadsLeft[dict], dict);
                    }
                }
            }
        }

        /// <summary>
        /// The same rectangle as the floor outline, but ColumnWidth wide.
        /// </summary>
        private void DrawColumnBounds(IAcadNet drawNet, Point3d point)
        {
            IAcadComplex complex = _woObjectFactory.CreateEmptyComplex(drawNet, typeof(AcadComplex));
            if (complex == null) return;
            using (IObjectData dataAccess = complex.GetDataAccess())
            {
                double floorSize = Model.Dimensions.FloorHeight;

                Point3d pointXTop = new Point3d(ColumnWidth, 0, 0);
                Point3d pointYTop = new Point3d(0, floorSize, 0);
                Point3d vertexTop = new Point3d(pointXTop.X, pointXTop.Y + floorSize, pointXTop.Z);

                dataAccess.WoComplex.AddLineToComplex(new Point3d(), pointXTop);
                dataAccess.WoComplex.AddLineToComplex(pointXTop, vertexTop);
                dataAccess.WoComplex.AddLineToComplex(vertexTop, pointYTop);
                dataAccess.WoComplex.AddLineToComplex(pointYTop, new Point3d());
                dataAccess.WoComplex.ComplexCenter = point;
            }
        }

        #endregion

        /// <summary>
        /// For 3 indices, VerticalThreadDistance 5 and VerticalThread1Pos 10, the width is 3*5 +
        /// 2*10 = 35, which leaves a margin of VerticalThread1Pos on each side.
        /// </summary>
        public void SetThreadsDict(List<int> dictionary)
        {
            // The sort happens in place on the caller's list, and Model passes one list instance
            // to every floor's pipe column at the same index.
            CollectionUtills.InsertionSort(dictionary, (i1, i2) => i1 - i2);
            _threadsDict = dictionary;
            ColumnWidth = dictionary.Count * Model.Dimensions.VerticalThreadDistance
                          + VerticalThread1Pos * 2;
        }
    }

    /// <summary>
    /// Container of workplace columns whose reported width can be forced larger than the sum of its
    /// children.
    /// </summary>
    internal sealed class FloorWorkPlaceColumn : FloorColumn
    {
        #region Properties
        
        /// <summary>
        /// Zero means the width is not forced, so GetColumnSize falls back to the child sum.
        /// </summary>
        private double MaxSize { get; set; }

        public override bool Resizeable => true;

        #endregion

        public WorkPlaceColumn AddWorkPlaceColumn()
        {
            WorkPlaceColumn addedColumn = new WorkPlaceColumn();
            _columns.Add(addedColumn);
            return addedColumn;
        }
        
        /// <summary>
        /// Only the reported width changes, which affects the floor outline; the children still
        /// draw at their own widths.
        /// </summary>
        public void SetSize(double size)
        {
            MaxSize = size;
        }

        public override Point3d Draw(IAcadNet drawNet, Point3d point)
        {
            foreach (Column column in _columns)
                point = column.Draw(drawNet, point);
            return point;
        }

        /// <summary>
        /// MaxSize counts as unset when it is within 1e-05 of zero.
        /// </summary>
        public override double GetColumnSize()
        {
            if (!MaxSize.EqualsWithEpsilon(0, 1e-05))
                return MaxSize;
            return base.GetColumnSize();
        }
    }

    /// <summary>
    /// Centres the thread group half a thread spacing right of the column middle. For width 40,
    /// spacing 5 and 3 threads, the centre is 22.5 and the first thread sits at 22.5 - 5 = 17.5.
    /// </summary>
    internal class LeftCentredCrossColumn : CentredCrossColumn
    {
        protected override void Init()
        {
            base.Init();

            double internalThreadSize = (_threadCount - 1) * Model.Dimensions.VerticalThreadDistance;

            _columnCenter = (ColumnWidth + Model.Dimensions.VerticalThreadDistance) / 2;
            _threadStartPos = _columnCenter - internalThreadSize / 2;
        }
    }

    /// <summary>
    /// A column of horizontal threads running its full width, one slot for each of the seven thread
    /// bits.
    /// </summary>
    internal sealed class LineColumn : Column
    {
        #region Constructors

        public LineColumn()
        {
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
            _acadLayerService = CwPlatform.ResolveNotNull<IAcadLayerService>();
            // One slot per bit 0 to 6, so GetThread and Draw can index by bit number.
            for (int i = 0; i < 7; i++)
                _schemaThreads.Add(new StructSchemaThread());
        }

        #endregion

        #region Properties

        public bool IsHorizontal { get; set; } = true;

        public override void InitDefaultSizes()
        {
            ColumnWidth = Model.Dimensions.DefaultLineColumnWidth;
        }

        public override bool Resizeable => true;

        public ScsThreadType Threads { get; set; }

        /// <summary>
        /// The flags accumulate, but the data goes only to the slot of the lowest bit set in
        /// data.ThreadType.
        /// </summary>
        public void AddThread(ThreadsData data)
        {
            Threads |= data.ThreadType;
            GetThread(data.ThreadType)?.DataContainer.AddThreadData(data);
        }

        public StructSchemaThread[] SchemaThreads => _schemaThreads.ToArray();

        /// <summary>
        /// Returns the slot of the lowest set bit among bits 0 to 6, or null if none is set; a type
        /// of 0b0110 gives slot 1.
        /// </summary>
        public StructSchemaThread GetThread(ScsThreadType type)
        {
            const int threadCount = 7;
            for (int i = 0; i < threadCount; i++)
            {
                if ((type & (ScsThreadType) Math.Pow(2, i)) != 0)
                    return SchemaThreads[i];
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Each set bit i draws a line at height DefaultHorizontalThread1Pos +
        /// HorizontalThreadDistance*i across ColumnWidth, and the point then advances by
        /// ColumnWidth.
        /// </summary>
        public override Point3d Draw(IAcadNet drawNet, Point3d point)
        {
            if (WoObjectFactory == null) return point;
            if (Threads != ScsThreadType.None)
            {
                for (int i = 0; i < 7; i++)
                {
                    if ((Threads & (ScsThreadType) Math.Pow(2, i)) != 0)
                    {
                        double y = point.Y + Model.Dimensions.DefaultHorizontalThread1Pos
                                           + Model.Dimensions.HorizontalThreadDistance * i;
                        Point3d threadStart = new Point3d(point.X, y, point.Z);
                        Point3d addPoint = new Point3d(ColumnWidth, 0, 0);

                        DrawThread(drawNet, threadStart, addPoint, _schemaThreads[i], i);
                    }
                }
            }
            return new Point3d(point.X + ColumnWidth, point.Y, point.Z);
        }

        #region Private methods

        /// <summary>
        /// threadEnd is an offset from threadStart, because the line runs from the complex origin.
        /// Layer number selects Dimensions.Layers, so a bit above the layer table's range would
        /// throw.
        /// </summary>
        private void DrawThread(IAcadNet drawNet, Point3d threadStart, Point3d threadEnd,
            StructSchemaThread schemaThread, int layerNumber)
        {
            StructSchemaThreadComplex complex
                = _woObjectFactory.CreateComplexElement<StructSchemaThreadComplex>(drawNet, threadStart);
            if (complex == null)
                return;
            complex.AddLineToComplex(new Point3d(), threadEnd);
            complex.SetData(schemaThread);
            _acadLayerService.SetObjectLayer(complex, Model.Dimensions.Layers[layerNumber]);
            complex.Save();
        }
        #endregion
        
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadLayerService _acadLayerService;
        private readonly List<StructSchemaThread> _schemaThreads = new List<StructSchemaThread>();
    }

    /// <summary>
    /// Root of the schema: it holds the floors, equalizes their sizes and draws them into a new
    /// report document.
    /// </summary>
    internal class Model
    {
        private readonly Acad.Interop.NativeComponent.ICwDatabaseInfo _cwDatabaseInfo;
        private readonly IAcadReportService _acadReportService;
        private readonly List<Floor> _floors = new List<Floor>();
        
        public Model()
        {
            _cwDatabaseInfo = CwPlatform.ResolveNotNull<Acad.Interop.NativeComponent.ICwDatabaseInfo>();
            _acadReportService = CwPlatform.ResolveNotNull<IAcadReportService>();
        }

        public Floor[] Floors => _floors.ToArray();

        public Floor AddFloor()
        {
            Floor addedFloor = new Floor();
            _floors.Add(addedFloor);
            return addedFloor;
        }

        #region Private methods

        /// <summary>
        /// Перерасчет размеров всех этажей. Метод необходим чтобы все колонки были зрительно одного размера.
        /// </summary>
        private void RecalcFloorsSize()
        {
            // The first pass finds the widest box and workplace columns across all floors.
            double maxBoxSize = 0;
            double maxWpSize = 0;
            foreach (Floor floor in _floors)
            {
                if (floor.BoxColumnSize > maxBoxSize)
                    maxBoxSize = floor.BoxColumnSize;

                if (floor.WorkPlaceColumnSize > maxWpSize)
                    maxWpSize = floor.WorkPlaceColumnSize;
            }
            // The second pass grows every smaller floor to those maxima so the columns line up
            // vertically.
            foreach (Floor floor in _floors)
            {
                floor.SetBoxColumnSize(maxBoxSize);
                floor.SetWpColumnSize(maxWpSize);
            }
            
            // dictNum walks pipe-column indices. The loop stops after the first index that no
            // floor has, because dictDone then stays true.
            bool dictDone = false;
            int dictNum = 0;
            while (!dictDone)
            {
                dictDone = true;
                List<int> threadsDict = new List<int>();
                foreach (Floor floor in _floors)
                {
                    // Floors with fewer pipe columns simply take no part at this index.
                    if (floor.FloorPipeColumns.Length > dictNum)
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            // Only top and bottom threads count. For example, floor A's column 0
                            // with top bits 0 and 3 and floor B's with bottom bit 1 give [0,3,1],
                            // which sorts to [0,1,3].
                            if ((floor.FloorPipeColumns[dictNum].TopThreads & (ScsThreadType) Math.Pow(2, i)) != 0 ||
                                (floor.FloorPipeColumns[dictNum].BottomThreads & (ScsThreadType) Math.Pow(2, i)) != 0)
                            {
                                if (!threadsDict.Contains(i))
                                    threadsDict.Add(i);
                            }
                        }
                    }
                }
                foreach (Floor floor in _floors)
                {
                    if (floor.FloorPipeColumns.Length > dictNum)
                    {
                        // Every floor's pipe column at this index gets the same list and so the
                        // same width, keeping the pipe columns aligned across floors.
                        floor.FloorPipeColumns[dictNum].SetThreadsDict(threadsDict);
                        dictDone = false;
                    }
                }
                dictNum++;
            }
        }

        private void InitDefaultSizes()
        {
            foreach (Floor floor in _floors)
                floor.InitDefaultSizes();
        }

        #endregion

        /// <summary>
        /// The order matters: Dimensions must be set before InitDefaultSizes reads it, and default
        /// sizes must be reset before RecalcFloorsSize grows them.
        /// </summary>
        internal void Draw(IAcadNet drawNet, CalcDimensions sd)
        {
            Dimensions = sd;
            InitDefaultSizes();
            RecalcFloorsSize();

            _acadReportService.MakeDocument();
            _cwDatabaseInfo.SetPaperCadUnit(1);
            _cwDatabaseInfo.SetPaperScale(1);

            // The first floor starts at the origin, and each Floor.Draw returns the point
            // FloorHeight above its start.
            Point3d point = new Point3d();
            foreach (Floor floor in _floors)
                point = floor.Draw(drawNet, point);
        }

        /// <summary>
        /// Shared by every column class through Model.Dimensions and set only in Draw, so sizing or
        /// drawing before Draw finds it null.
        /// </summary>
        public static CalcDimensions Dimensions { get; private set; }
    }

    /// <summary>
    /// Mirrors LeftCentredCrossColumn with a left shift. For width 40, spacing 5 and 3 threads, the
    /// centre is 17.5 and the first thread sits at 12.5.
    /// </summary>
    internal class RightCentredCrossColumn : CentredCrossColumn
    {
        protected override void Init()
        {
            base.Init();

            double internalThreadSize = (_threadCount - 1) * Model.Dimensions.VerticalThreadDistance;

            _columnCenter = (ColumnWidth - Model.Dimensions.VerticalThreadDistance) / 2;
            _threadStartPos = _columnCenter - internalThreadSize / 2;
        }
    }
}
