/*
 * Draws a cross-section sketch of a mounting knot (its stand, the shelves or brackets on each
 * level, and the gutters they carry) into an IDrawContext, and collects the dimension annotations
 * it draws as Dimension records in output-image coordinates. GeneratePicture is the entry point:
 * it stores the knot, mount system, context and options in fields, classifies the stand and level
 * combination, lets Init derive a scale factor and picture size, then draws the mounting surface,
 * the structure for that classification, the gutters and their dimension lines. The drawing
 * helpers share the fields _resizeCoef, _centerX, _floorY, _knotStandLength, LevelWidth and
 * LevelWidth1, so Init must run before DrawInstallType, and DrawInstallType before the structure
 * routines. Dimensions are appended while drawing, FillDimensions then derives level spacings and
 * the overall horizontal span from them, and GetDimension hands out the resulting list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using Prisarix.Extensions;

using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator
{
	/// <summary>
	/// An instance keeps all per-picture state in fields, and each GeneratePicture call overwrites
	/// the stored knot, system, context, options and dimension list.
	/// </summary>
	internal class BitmapGenerator
	{
		public BitmapGenerator()
		{
		}

		/// <summary>
		/// Dimension records from the last GeneratePicture call; cleared at the start of each call
		/// and returned by reference from GetDimension, so a caller holding the list sees it change
		/// on the next call.
		/// </summary>
		private readonly List<Dimension> _dimensions = new List<Dimension>();

		/// <summary>
		/// Width of one shelf: OriginalValue keeps the model width used for label text, while Value
		/// is multiplied by _resizeCoef at the end of Init and is used for drawing lengths.
		/// Example: a 300 wide shelf at coefficient 0.5 keeps OriginalValue 300 and gets Value 150.
		/// </summary>
		private class LevelWidthValue
		{
			public LevelWidthValue(double value)
			{
				OriginalValue = value;
				Value = value;
			}

			public LevelWidthValue()
			{
			}

			public double OriginalValue { get; set; }
			public double Value { get; set; }
		}

		public List<Dimension> GetDimension()
		{
			return _dimensions;
		}

		/// <summary>
		/// Shared pens: the 3-wide pen outlines stands, consoles and profiles, the 1-wide pen draws
		/// thin outlines and dimension marks.
		/// </summary>
		private static DrawPen PenBlack3 { get; } = new DrawPen(CwColors.Black, 3);

		private static DrawPen PenBlack1 { get; } = new DrawPen(CwColors.Black, 1);

		/// <summary>
		/// _centerX and _floorY are picture-space anchors set by DrawInstallType (DrawConsole moves
		/// _centerX to the wall); _floorY is the stand's upper end and _floorY + _knotStandLength
		/// is the base line from which level heights are measured upward.
		/// </summary>
		private double _centerX;
		private IDrawContext _drawContext;
		private double _floorY;
		private DbGcMountSystem _gcSystem;
		private IDbScsGutterUtilitySet _knot;
		/// <summary>
		/// Drawn stand length in picture units once Init has finished; while Init runs it holds
		/// intermediate heights.
		/// </summary>
		private double _knotStandLength = 400;
		private PictureGenaratorOptions _options;

		/// <summary>
		/// Converts model units to picture units; 1 until Init sets it, and returned to the caller
		/// as scaleFactor.
		/// </summary>
		private double _resizeCoef = 1;

		private double PictureWidth { get; set; }
		private double PictureHeight { get; set; }

		/// <summary>
		/// Grid, console, stand, stud and profile sizes are fixed base sizes multiplied by
		/// _resizeCoef, so they follow the drawing scale; at coefficient 0.2 a CellSize of 50
		/// becomes 10.
		/// </summary>
		private double CellSize
		{
			get { return 50 * _resizeCoef; }
		}

		private double ConsoleWidth
		{
			get { return 25 * _resizeCoef; }
		}

		private double ConsoleForPostWidth
		{
			get { return 50 * _resizeCoef; }
		}

		private double StandWidth
		{
			get { return 25 * _resizeCoef; }
		}

		private double StudWidth
		{
			get { return 10 * _resizeCoef; }
		}

		private double ProfileWidth
		{
			get { return 20 * _resizeCoef; }
		}

		/// <summary>
		/// Returns the stand thickness in model units by dividing the scaled size back by
		/// _resizeCoef: 25 for POST and SUPPORT, 20 for PROFILE, 0 for STUD, NO and PERFOTAPE. Any
		/// other stand type falls through to the scaled StandWidth. FillHorizontalClearance
		/// multiplies the result by _resizeCoef for picture offsets and adds it unscaled to the
		/// dimension value.
		/// </summary>
		private double GetStandWidth()
		{
			switch (_knot.StandType)
			{
				case DbGcKnotStandType.POST:
					return StandWidth / _resizeCoef;
				case DbGcKnotStandType.STUD:
					return 0;
				case DbGcKnotStandType.SUPPORT:
					return StandWidth / _resizeCoef;
				case DbGcKnotStandType.PROFILE:
					return ProfileWidth / _resizeCoef;
				case DbGcKnotStandType.NO:
					return 0;
				case DbGcKnotStandType.PERFOTAPE:
					return 0;
			}

			return StandWidth;
		}

		/// <summary>
		/// These margins are fixed picture units, not scaled: the thickness of the hatched ceiling
		/// band, the wall strip and the ground band.
		/// </summary>
		private double FloorPos
		{
			get { return 30; }
		}

		private double WallPos
		{
			get { return 30; }
		}

		private double GroundPos
		{
			get { return 30; }
		}

		/// <summary>
		/// Widest shelf width: 200 while Init runs, then the widest model width times _resizeCoef;
		/// routines that lay out whole levels or place height marks use it instead of the per-shelf
		/// values.
		/// </summary>
		private double LevelWidth { get; set; }

		/// <summary>
		/// Per-shelf widths keyed first by level number, then by the shelf's string number; Init
		/// fills an entry for every shelf of the knot, so an indexer lookup for a shelf the knot
		/// does not have throws.
		/// </summary>
		private Dictionary<int, Dictionary<String, LevelWidthValue>> LevelWidth1 { get; set; }

		/// <summary>
		/// Horizontal margin kept on each side of a gutter inside its shelf frame;
		/// GutterOffsetBottom below lifts the gutter's bottom edge above the shelf line.
		/// </summary>
		private double GutterOffset
		{
			get { return 20 * _resizeCoef; }
		}

		private double GutterOffsetBottom
		{
			get { return 10 * _resizeCoef; }
		}

		/// <summary>
		/// Drawing variants that GetStandAndLevelType derives from stand type, level type, install
		/// type and side count; Draw sends several variants to a shared routine.
		/// </summary>
		private enum StandAndLevelType
		{
			/// <summary>
			/// Стойка + консоль (консоль по левую сторону)
			/// </summary>
			POST_CONSOLE,
			/// <summary>
			/// Стойка + проф углуок(консоль по левую сторону)
			/// </summary>
			PROFILE_CONSOLE,
			/// <summary>
			/// Проф угловой + проф угловой
			/// </summary>
			PROFILE_PROFILE,
			/// <summary>
			/// Стойка + проф угловой(консоль по левую сторону)
			/// </summary>
			POST_PROFILE,
			/// <summary>
			/// Пенал
			/// </summary>
			STUD,
			/// <summary>
			/// Пенал + проф угловой
			/// </summary>
			STUD_PROFILE,
			/// <summary>
			/// Пенал + траверса
			/// </summary>
			STUD_CROSSBAR,
			/// <summary>
			/// Опора + траверса
			/// </summary>
			SUPPORT_CROSSBAR,
			/// <summary>
			/// Опора + проф угловой
			/// </summary>
			SUPPORT_PROFILE,
			/// <summary>
			/// Кронштейн
			/// </summary>
			CRAMP,
			/// <summary>
			/// Консоль + укосина(консоль по левую сторону)
			/// </summary>
			CONSOLE,
			/// <summary>
			/// Не определён
			/// </summary>
			UNKNOWN,
			/// <summary>
			/// Стойка без полок
			/// </summary>
			NONE,
			/// <summary>
			/// Перфолента
			/// </summary>
			PERFOTAPE,

			/// <summary>
			/// С-образные кроншейны
			/// </summary>
			C_BRACKET,
			/// <summary>
			/// Г-образный кроншейн
			/// </summary>
			L_BRACKET,

		}

		/// <summary>
		/// Draws the sketch for the knot and reports the coefficient used; scaleFactor stays 1 on
		/// every early return. A null context returns at once without drawing, and a null or empty
		/// knot draws a lone gutter when a system is given, otherwise the crossed error box.
		/// </summary>
		public void GeneratePicture(IDbScsGutterUtilitySet knot, DbGcMountSystem gcSystem, IDrawContext drawContext, PictureGenaratorOptions options, out double scaleFactor)
		{
			_drawContext = drawContext;
			_options = options;
			_gcSystem = gcSystem;

			_knot = knot;

			// Cleared before the null-context check so an early return never leaves the previous
			// picture's dimensions in the list.
			_dimensions.Clear();

			scaleFactor = 1;

			if (drawContext == null)
			{
				return;
			}

			// A knot with neither stand nor level has nothing to frame, so only the system's first
			// gutter is drawn, centred on a canvas of its own size.
			if (null == knot || (knot.StandType == DbGcKnotStandType.NO && knot.LevelType == DbGcKnotLevelType.NO))
			{
				if (null != gcSystem)
				{
					DrawEmptyConfig();
					return;
				}

				DrawError();
				return;
			}


			// Classification reads _knot for side count and structure, so _knot has to be assigned
			// before this call.
			StandAndLevelType standAndLevelType = GetStandAndLevelType(knot.StandType, knot.LevelType, knot.InstallType);
			if (standAndLevelType == StandAndLevelType.UNKNOWN)
			{
				DrawError();
				return;
			}

			// Init computes PictureWidth and PictureHeight, so it must precede InitNew; the sizes
			// are truncated to whole pixels there.
			Init();

			_drawContext.InitNew((int)Math.Floor(PictureWidth), (int)Math.Floor(PictureHeight));
			// Mirroring is set before any drawing, so every later coordinate is flipped, and the
			// Create*Dimension helpers map their points through the same transform.
			if (_options.IsMirrow)
			{
				_drawContext.Mirror();
			}
			_drawContext.Clear(CwSystemColors.WindowColor);
			DrawCells();

			// This check comes after the canvas is prepared; DrawError re-initialises the context
			// to its fixed 400 by 400 box, discarding the grid.
			if (knot.Stand.Levels.Count <= 0)
			{
				DrawError();
				return;
			}
			// DrawInstallType sets _centerX and _floorY, which every Draw routine reads, so these
			// two calls must stay in this order.
			DrawInstallType();
			Draw(standAndLevelType);

			// scaleFactor is reported only on the full path; FillDimensions then derives extra
			// dimensions from those recorded while drawing.
			scaleFactor = _resizeCoef;

			FillDimensions();
		}

		private void FillDimensions()
		{
			FillVericalDimensionLevels();
			FillHorizontalClearance();
		}

		/// <summary>
		/// Gathers every level mark and elevation mark, orders them by picture Y, and for each
		/// neighbouring pair whose values differ adds a VERICAL_LEVELS dimension of their absolute
		/// difference between their anchor points. Example: marks valued 1800 and 1200 next to each
		/// other yield a 600 dimension; equal neighbours yield none.
		/// </summary>
		private void FillVericalDimensionLevels()
		{
			List<Dimension> levelsDimensions = new List<Dimension>();
			foreach (Dimension dimension in _dimensions)
			{
				switch (dimension.DimensionType)
				{
					case DimensionType.PLAIN_LEVEL:
					case DimensionType.VERICAL_ELEVATION:
						levelsDimensions.Add(dimension);
						break;
				}
			}

			// The comparer casts the Y difference to int, so anchors less than one unit apart
			// compare as equal.
			Studio.CollectionUtills.InsertionSort(levelsDimensions, (dim1, dim2) => (int)(dim1.FirstPoint.Y - dim2.FirstPoint.Y));

			for (int i = 0; i < levelsDimensions.Count - 1; i++)
			{
				Dimension firstDimension = levelsDimensions[i];
				Dimension secondDimension = levelsDimensions[i + 1];
				if (!Math.Abs(firstDimension.Value - secondDimension.Value).EqualsWithEpsilon(0))
				{
					_dimensions.Add(CreateVericalLevelsDimension(Math.Abs(firstDimension.Value - secondDimension.Value), firstDimension.FirstPoint, secondDimension.FirstPoint));
				}
			}
		}

		/// <summary>
		/// Builds one horizontal dimension spanning all shelf-width dimensions: finds the smallest
		/// and largest X over both ends of every PLAIN_BOTTOM record and remembers which record
		/// supplied each extreme. Adds nothing when no shelf width was recorded.
		/// </summary>
		private void FillHorizontalClearance()
		{
			List<Dimension> plainDims = _dimensions.Where(dimension => dimension.DimensionType == DimensionType.PLAIN_BOTTOM).ToList();

			if (plainDims.Count == 0)
			{
				return;
			}

			double minX = double.PositiveInfinity;
			double maxX = double.NegativeInfinity;

			Dimension plainMinDimension = null;
			Dimension plainMaxDimension = null;

			foreach (var plainDim in plainDims)
			{
				if (plainDim.FirstPoint.X < minX)
				{
					minX = plainDim.FirstPoint.X;
					plainMinDimension = plainDim;
				}

				if (plainDim.FirstPoint.X > maxX)
				{
					maxX = plainDim.FirstPoint.X;
					plainMaxDimension = plainDim;
				}

				if (plainDim.SecondPoint.X < minX)
				{
					minX = plainDim.SecondPoint.X;
					plainMinDimension = plainDim;
				}

				if (plainDim.SecondPoint.X > maxX)
				{
					maxX = plainDim.SecondPoint.X;
					plainMaxDimension = plainDim;
				}
			}

			double foundVal;
			// On one-sided knots the span is widened to take in the stand body: on both sides for
			// TWO, on the left for ONE (the right when mirrored), and by two stand widths on the
			// left for BACK_TO_BACK. The value is the leftmost shelf's width; on other knots it is
			// the sum of the leftmost and rightmost shelves' widths.
			if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
			{
				switch (_knot.StructureType)
				{
					case DbGcKnotStandStructureType.TWO:
						minX -= GetStandWidth() * _resizeCoef;
						maxX += GetStandWidth() * _resizeCoef;
						break;
					case DbGcKnotStandStructureType.ONE:
						if (!_options.IsMirrow)
						{
							minX -= GetStandWidth() * _resizeCoef;
						}
						else
						{
							maxX += GetStandWidth() * _resizeCoef;
						}
						break;
					case DbGcKnotStandStructureType.BACK_TO_BACK:
						minX -= GetStandWidth() * _resizeCoef * 2;
						break;
				}

				foundVal = plainMinDimension.Value;
			}
			else
			{
				foundVal = plainMinDimension.Value + plainMaxDimension.Value;
			}

			// The stand thickness in model units is added to the value: a one-sided POST knot
			// whose leftmost shelf is 300 gets 300 + 25 = 325. The end points keep Y at 0 and take
			// X values already in transformed picture space.
			Dimension dimension = new Dimension
			{
				FirstPoint = new Point3d(minX, 0, 0),
				SecondPoint = new Point3d(maxX, 0, 0),
				Value = foundVal + GetStandWidth(),
				StrValue = DoubleParser.ToString(foundVal + GetStandWidth(), null),
				DimensionType = DimensionType.HORIZONTAL_DIMENSION
			};
			_dimensions.Add(dimension);
		}

		/// <summary>
		/// Draws a single gutter when there is a system but no knot frame. _resizeCoef is not
		/// recomputed on this path, so it keeps the value the instance already holds, 1 on a fresh
		/// instance. The canvas is the scaled gutter plus 200 each way with the gutter centred: a
		/// 150 deep, 100 high gutter at coefficient 1 gives a 350 by 300 canvas and a bottom-left
		/// corner at (100, 200).
		/// </summary>
		private void DrawEmptyConfig()
		{
			if (_gcSystem.Plains.Count < 1)
			{
				DrawError();
				return;
			}

			DbGcSystemPlain gutterPlain = _gcSystem.Plains[0];
			DbGcSystemGutter systemGutter = GetGutter(gutterPlain);
			if (null == systemGutter)
			{
				DrawError();
				return;
			}

			double height = systemGutter.Gutter.GutterHeight * _resizeCoef;
			double depth = systemGutter.Gutter.GutterDepth * _resizeCoef;

			int picWidth = (int)(depth + 200);
			int picHeight = (int)(height + 200);

			_drawContext.InitNew(picWidth, picHeight);
			// очищаем битмап
			_drawContext.Clear(CwColors.White);

			double startGutterX = picWidth / 2 - depth / 2;
			double startGutterY = picHeight / 2 + height / 2;

			DrawGutter(gutterPlain, startGutterX, startGutterY);
		}

		/// <summary>
		/// Routes each variant to its routine; the POST and PROFILE variants share one routine that
		/// picks a console or profile shape from the knot's LevelType, and both stud variants share
		/// the routine that draws a profile. UNKNOWN and unlisted values draw the error box.
		/// </summary>
		private void Draw(StandAndLevelType standAndLevelType)
		{
			switch (standAndLevelType)
			{
				case StandAndLevelType.C_BRACKET:
				case StandAndLevelType.L_BRACKET:
					DrawLCBracket();
					break;
				case StandAndLevelType.PERFOTAPE:
					DrawPerfotape();
					break;
				case StandAndLevelType.NONE:
					DrawEmptyStand();
					break;
				case StandAndLevelType.POST_CONSOLE:
				case StandAndLevelType.PROFILE_CONSOLE:
					DrawPostProfileOrConsole();
					break;
				case StandAndLevelType.PROFILE_PROFILE:
				case StandAndLevelType.POST_PROFILE:
					DrawPostProfileOrConsole();
					break;
				case StandAndLevelType.STUD_PROFILE:
				case StandAndLevelType.STUD_CROSSBAR:
					DrawStudProfile();
					break;
				case StandAndLevelType.STUD:
					DrawStud();
					break;
				case StandAndLevelType.SUPPORT_CROSSBAR:
				case StandAndLevelType.SUPPORT_PROFILE:
					DrawSupportProfile();
					break;
				case StandAndLevelType.CRAMP:
					DrawCramp();
					break;
				case StandAndLevelType.CONSOLE:
					DrawConsole();
					break;
				case StandAndLevelType.UNKNOWN:
					DrawError();
					break;
				default:
					DrawError();
					break;
			}
		}

		/// <summary>
		/// Draws each shelf as a dashed U-shaped strap hanging from the top line: two vertical
		/// straps one StandWidth wide on either side of the shelf, joined at the level height, with
		/// a filled square at each strap's fixing point.
		/// </summary>
		private void DrawPerfotape()
		{
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
				{
					double levelWidth = LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2);
					// centerX here is the left edge of the strap frame, which is centred on
					// _centerX. Example at coefficient 1: a scaled width of 200 gives levelWidth
					// 240 and a frame 240 + 2 × 25 = 290 wide, starting 145 left of _centerX.
					double centerX = _centerX - ((levelWidth + (StandWidth * 2)) / 2);
					// The top line is fixed at WallPos + 5 rather than _floorY; perfoCoch is both
					// the dashed pen width and the squares' offset below that line.
					double floorY = WallPos + 5;
					double perfoCoch = 4;

					double perfoWidth = 10 * _resizeCoef;
					double perfoHeight = 5 * _resizeCoef;
					RectangleF perfoRect = new RectangleF((float)(centerX + (StandWidth / 2) - (perfoWidth / 2)), (float)(floorY + perfoCoch), (float)perfoWidth, (float)perfoHeight);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, perfoRect);
					_drawContext.DrawRectangle(DrawPens.Black, perfoRect.X, perfoRect.Y, perfoRect.Width, perfoRect.Height);

					perfoRect = new RectangleF((float)(centerX + StandWidth + levelWidth + (StandWidth / 2) - (perfoWidth / 2)), (float)(floorY + perfoCoch), (float)perfoWidth, (float)perfoHeight);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, perfoRect);
					_drawContext.DrawRectangle(DrawPens.Black, perfoRect.X, perfoRect.Y, perfoRect.Width, perfoRect.Height);

					// The strap drops by _knotStandLength minus the level's Height, with Height
					// taken as is rather than multiplied by _resizeCoef.
					List<PointF> points = new List<PointF>
				                {
					                new PointF((float) centerX, (float) floorY),
					                new PointF((float) (centerX + StandWidth), (float) floorY),
					                new PointF((float) (centerX + StandWidth), (float) (floorY + _knotStandLength - knotLevel.Height)),
					                new PointF((float) (centerX + StandWidth + levelWidth), (float) (floorY + _knotStandLength - knotLevel.Height)),
					                new PointF((float) (centerX + StandWidth + levelWidth), (float) floorY),
					                new PointF((float) (centerX + (StandWidth * 2) + levelWidth), (float) floorY),
				                };

					DrawPen pen = new DrawPen(CwColors.Black, (float)perfoCoch)
					{
						DashStyle = DashStyle.Dash,
						DashPattern = new[]
						                {
							                4F,
							                2F
						                }
					};
					_drawContext.DrawLines(pen, points.ToArray());

					DrawGutter(knotLevel, knotPlain, centerX + StandWidth + GutterOffset, floorY + _knotStandLength - (float)knotLevel.Height - GutterOffsetBottom);

					// Only the last level in the stand's list gets a shelf-width dimension, drawn
					// below the stand base and labelled with the unscaled OriginalValue.
					if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
					{
						string strPlainWidth = DoubleParser.ToString(LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue, null);
						double dLength = LevelWidth1[knotLevel.Number][knotPlain.Number].Value;
						DrawPlainWidth(strPlainWidth, knotLevel, knotPlain, centerX + StandWidth + GutterOffset,
							               _knotStandLength + _floorY, dLength, LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue);
					}
				}
			}
		}

		/// <summary>
		/// Draws wall-mounted consoles: _centerX is moved to the wall face, then each shelf gets a
		/// tapered console, a wall plate and its gutter, and every level gets its own shelf-width
		/// dimension rather than only the last one.
		/// </summary>
		private void DrawConsole()
		{
			_centerX = WallPos;

			// обходим уровни
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var knotPlain in knotLevel.Plains)
				{
					double centerLevelX = _centerX;
					// Level heights are model values, so they are scaled before being measured up
					// from the base line.
					double wallFloor = _knotStandLength + _floorY - (knotLevel.Height * _resizeCoef);
					int consoleOrient = 1;

					centerLevelX += StandWidth / 2;
					// Console outline: ConsoleForPostWidth deep at the wall, narrowing to 0.4 of
					// that at the tip, which lies GutterOffset beyond each side of the gutter
					// space; at coefficient 1 that is 50 at the wall and 20 at the tip.
					List<PointF> points = new List<PointF>()
											{
												new PointF((float)centerLevelX, (float)wallFloor),
												new PointF((float)(centerLevelX + ((LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2)) * consoleOrient)), (float)wallFloor),
												new PointF((float)(centerLevelX + ((LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2)) * consoleOrient)), (float)(wallFloor + (ConsoleForPostWidth * 0.4))),
												new PointF((float)centerLevelX, (float)(wallFloor + ConsoleForPostWidth))
											};
					_drawContext.DrawPolygon(PenBlack3, points.ToArray());

					//рисуем стойку
					_drawContext.DrawRectangle(PenBlack3, (float)_centerX, (float)(wallFloor - (StandWidth * 2)), (float)(StandWidth / 2), (float)(StandWidth * 6)); // допущение

					DrawGutter(knotLevel, knotPlain, centerLevelX + (GutterOffset * consoleOrient), wallFloor - GutterOffsetBottom);

					//Размер ширины уровня
					string strPlainWidth = DoubleParser.ToString(LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue, null);
					double dLength = LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2);

					DrawPlainWidth(strPlainWidth, knotLevel, knotPlain, centerLevelX, wallFloor + StandWidth, dLength, LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue);
				}
				// The height mark is placed past the widest console, using LevelWidth rather than
				// this level's own shelf widths.
				DrawLevelHeight(knotLevel, _centerX + StandWidth / 2 + (LevelWidth + (GutterOffset * 2)));
			}
		}

		/// <summary>
		/// Draws only the gutters for a stand without shelves; when a level has several shelves,
		/// shelf "2" goes right of the stand line and every other shelf goes left, one StandWidth
		/// further out.
		/// </summary>
		private void DrawEmptyStand()
		{
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var knotPlain in knotLevel.Plains)
				{
					double centerLevelX = _centerX + StandWidth / 2;

					float wallFloor = (float)(_knotStandLength + _floorY - (knotLevel.Height * _resizeCoef));
					int consoleOrient = 1;

					if (knotLevel.Plains.Count > 1)
					{
						if (knotPlain.Number == "2")
						{
							consoleOrient = 1;
						}
						else
						{
							centerLevelX -= StandWidth;
							consoleOrient = -1;
						}
					}

					DrawGutter(knotLevel, knotPlain, centerLevelX + (GutterOffset * consoleOrient), wallFloor - GutterOffsetBottom);
				}
				DrawLevelHeight(knotLevel, _centerX + StandWidth / 2 + (LevelWidth + (GutterOffset * 2)));
			}
			if (_knot.Stand.Levels.Count > 0)
			{
				DrawLevelWidth(_knot.Stand.Levels[_knot.Stand.Levels.Count - 1], _centerX);
			}
		}

		/// <summary>
		/// Computes the scale and layout all drawing routines share. Every shelf of the knot first
		/// gets a default width of 200; with a system, each matching plain replaces that width, the
		/// widest width is tracked, and gutter heights are summed per side to give a stand length
		/// of at least 400. The coefficient then fits either the stand length or the widest shelf,
		/// the picture size follows, and finally every shelf Value is scaled.
		/// </summary>
		private void Init()
		{
			LevelWidth1 = new Dictionary<int, Dictionary<String, LevelWidthValue>>();

			const double knotPlainDefaultHeight = 400;
			const double knotPlainDefaultWidth = 200;
			_knotStandLength = knotPlainDefaultHeight;
			double pltWidth = knotPlainDefaultWidth;
			double maxLevelHeight = knotPlainDefaultHeight;

			//кэшируем ширины уровней по-умолчанию
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				Dictionary<String, LevelWidthValue> dict = new Dictionary<String, LevelWidthValue>();
				LevelWidth1.Add(knotLevel.Number, dict);
				foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
				{
					dict.Add(knotPlain.Number, new LevelWidthValue(pltWidth) {Value = pltWidth});
				}
			}

			if (null != _gcSystem)
			{
				pltWidth = 0;

				var heights = new List<List<double>>()
				{
					new List<double>(), new List<double>()
				};

				// эталонная ширина
				// сначала пробигаем, ищём большую ширину
				foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
				{
					// AutoSelect runs before the selections are read; a zero WidthSelection with a
					// gutter present falls back to the gutter depth, otherwise WidthSelection is
					// taken even when it is zero.
					item.AutoSelect();
					DbGcSystemGutter systemGutter = GetGutter(item);
					double gutterWidth;
					if (null != systemGutter && item.WidthSelection.EqualsWithEpsilon(0))
					{
						gutterWidth = systemGutter.Gutter.GutterDepth;
					}
					else
					{
						gutterWidth = item.WidthSelection;
					}

					// Only plains that match a knot shelf update the cache, but every plain still
					// counts toward the widest width and the height sums.
					if (LevelWidth1.TryGetValue(item.LayerNumber, out Dictionary<String, LevelWidthValue> dict)
					  && dict.ContainsKey(item.Number))
					{
						dict[item.Number] = new LevelWidthValue(gutterWidth);
					}

					if (gutterWidth > pltWidth)
					{
						pltWidth = (float)gutterWidth;
					}

					double levelHeight = (null != systemGutter && item.WidthSelection.EqualsWithEpsilon(0)) ? systemGutter.Gutter.GutterHeight : item.HeightSelection;
					// Heights are split by side, shelf "1" in one list and every other number in
					// the other, so stacked gutters on one side add up. Example: 100 and 150 sum
					// to 250, under the 400 floor; 300 and 200 raise the stand length to 500.
					if (item.Number == "1")
					{
						heights[0].Add(levelHeight);
						// "[0]" - левый уровень
					}
					else
					{
						heights[1].Add(levelHeight);
						// "[1]" - правый уровень
					}
				}

				heights.ForEach(list =>
				{
					double curPlainHeight = 0;
					list.ForEach(val =>
					{
						curPlainHeight += val;
					});
					if (maxLevelHeight < curPlainHeight)
					{
						maxLevelHeight = curPlainHeight;
					}
				});

				_knotStandLength = maxLevelHeight;
			}

			const float levelDefaultWith = 200;
			LevelWidth = levelDefaultWith; // если уровень жёлоба не расчитан на мгновение, то фиксируем 200

			// подсчитываем соотношение стандартного размера жёлоба и размера на графике
			double levelWidthsSum = pltWidth;

			int maxStandLength = 2;
			if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
			{
				maxStandLength = 1;
			}

			// The coefficient fits the longer direction. If the model stand exceeds the widest
			// shelf times the number of sides, the stand is drawn at _knotStandLength (400 or the
			// summed heights); otherwise the widest shelf is drawn 200 wide. Example: no system,
			// one-sided, stand 2000: 2000 > 200, coefficient 400 / 2000 = 0.2. Two-sided, stand
			// 150, widest 300: 150 < 600, coefficient 200 / 300.
			if (levelWidthsSum > 0)
			{
				if (_knot.Stand.Length > levelWidthsSum * maxStandLength)
				{
					_resizeCoef = _knotStandLength / _knot.Stand.Length;
				}
				else
				{
					_resizeCoef = LevelWidth / levelWidthsSum;
				}
			}
			else
			{
				// A zero widest width, as when a system reports only zero widths, leaves the
				// coefficient at 1.
				_resizeCoef = 1;
			}

			// The drawn stand length is recomputed here from the model length; in the first
			// example 2000 × 0.2 = 400.
			_knotStandLength = _knot.Stand.Length * _resizeCoef;

			// Wall consoles and L brackets without a stand take their height from the highest
			// level plus 200, in model units.
			if (_knot.StandType == DbGcKnotStandType.NO)
			{
				if (_knot.LevelType == DbGcKnotLevelType.CONSOLE || _knot.LevelType == DbGcKnotLevelType.L_BRACKET)
				{
					double knotLength = 0;
					foreach (var knotLevel in _knot.Stand.Levels)
					{
						if (knotLevel.Height > knotLength)
						{
							knotLength = knotLevel.Height;
						}
					}

					_knotStandLength = knotLength;

					_knotStandLength += 200;
				}
			}

			// With a system, C and L brackets without a stand are stacked: each level contributes
			// the tallest scaled HeightSelection among its shelves and the sum replaces the stand
			// length; a shelf with no matching plain or a zero HeightSelection contributes 0.
			if (_gcSystem != null)
			{
				if (_knot.StandType == DbGcKnotStandType.NO)
				{
					if (_knot.LevelType == (DbGcKnotLevelType.C_BRACKET) || _knot.LevelType == (DbGcKnotLevelType.L_BRACKET))
					{
						_knotStandLength = 0;

						// обходим уровни
						foreach (var knotLevel in _knot.Stand.Levels)
						{
							// высота уровня
							double levelHeight = 0;

							// обходим полки
							double plainHeight = 0;

							foreach (var knotPlain in knotLevel.Plains)
							{
								plainHeight = 0;

								DbGcSystemPlain systemPlain = null;

								foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
								{
									if (item.LayerNumber == knotLevel.Number && item.Number == knotPlain.Number)
									{
										systemPlain = item;
										break;
									}
								}

								if (null != systemPlain && !systemPlain.HeightSelection.EqualsWithEpsilon(0))
								{
									plainHeight = systemPlain.HeightSelection * _resizeCoef;
								}

								if (plainHeight > levelHeight)
								{
									levelHeight = plainHeight;
								}
							}

							_knotStandLength += levelHeight;
						}
					}
				}
			}

			// ширина эскиза: умножаем на 2 для заднего плана + зазор
			LevelWidth = levelWidthsSum * _resizeCoef;
			// Width is the widest scaled shelf per side plus 500 for margins and labels: 40 × 1 +
			// 500 = 540 in the one-sided example. Stand-less consoles and brackets take their
			// height from the level data plus 200 and the floor margin; all others from the stand
			// length plus 150.
			PictureWidth = LevelWidth * maxStandLength + 500;
			if (_knot.StandType == DbGcKnotStandType.NO && (_knot.LevelType == DbGcKnotLevelType.CONSOLE || _knot.LevelType == DbGcKnotLevelType.C_BRACKET || _knot.LevelType == DbGcKnotLevelType.L_BRACKET))
			{
				if (null == _gcSystem)
				{
					maxLevelHeight = _knotStandLength;
				}

				PictureHeight = maxLevelHeight + 200;
				PictureHeight += FloorPos;
			}
			else
			{
				// высота эскиза
				PictureHeight = _knotStandLength + 150;
			}

			// Cramps get a square canvas, taking the larger side, since DrawCramp may turn the
			// drawing by 90 or 180 degrees.
			if (_knot.StandType == DbGcKnotStandType.NO && _knot.LevelType == DbGcKnotLevelType.CRAMP)
			{
				if (PictureHeight > PictureWidth)
				{
					PictureWidth = PictureHeight;
				}
				else
				{
					PictureHeight = PictureWidth;
				}
			}
			// поправляем ширину уровня не умноженную на coeff
			foreach (var dictionary in LevelWidth1.Values)
			{
				List<String> keysList = new List<string>();
				foreach (String key in dictionary.Keys)
				{
					keysList.Add(key);
				}

				for (int j = 0; j < keysList.Count; j++)
				{
					dictionary[keysList[j]].Value = dictionary[keysList[j]].Value * _resizeCoef;
				}
			}
		}

		/// <summary>
		/// Grid lines are drawn at every CellSize while the index times CellSize stays below the
		/// picture size: a 540 wide picture at cell size 10 gets vertical lines at 0 through 530.
		/// </summary>
		private void DrawCells()
		{
			if (_options.DrawCells)
			{
				// рисуем сетку на фоне
				for (int x = 0; x < PictureWidth / CellSize; x++)
				{
					_drawContext.DrawLine(DrawPens.LightGray, (float)CellSize * x, 0, (float)CellSize * x, (float)PictureHeight);
				}

				for (int i = 0; i < PictureHeight / CellSize; i++)
				{
					_drawContext.DrawLine(DrawPens.LightGray, 0, (float)CellSize * i, (float)PictureWidth, (float)CellSize * i);
				}
			}
		}

		/// <summary>
		/// Draws a U-shaped cramp standing on a ground line, with a filled fixing square on each
		/// foot and its gutter inside. For ceiling and wall installs the drawing frame is turned
		/// 180 or 90 degrees; the canvas is cleared and the grid redrawn under that transform
		/// first.
		/// </summary>
		private void DrawCramp()
		{
			// очищаем битмап
			_drawContext.Clear(CwSystemColors.WindowColor);

			switch (_knot.InstallType)
			{
				case DbGcKnotInstallType.CEIL:
                    // нет смысла переворачивать, так как "пол" и "потолок" симметричны относительно горизонтальной оси
                    // (в отличие от "пол" и "стена", которые симметрчны относительно горизонтальной оси)
                    _drawContext.TranslateTransform(-(float)PictureWidth, -(float)PictureHeight, MatrixOrder.Prepend);
					_drawContext.RotateTransform(180, MatrixOrder.Prepend);
					break;
				case DbGcKnotInstallType.WALL:
					_drawContext.TranslateTransform(0, -(float)PictureHeight);
					_drawContext.RotateTransform(90, MatrixOrder.Prepend);
					break;
				case DbGcKnotInstallType.GROUND:
					break;
			}

			DrawCells();

			// обходим уровни
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				// обходим полки
				foreach (var knotPlain in knotLevel.Plains)
				{
					// The cramp's inner height is the scaled stand length and its width is the
					// first system plain's gutter depth plus both margins when present, else
					// LevelWidth, so every shelf reuses the same frame.
					double levelHeight = _knot.Stand.Length * _resizeCoef;
					double levelWidth = LevelWidth;

					var systemPlain = _gcSystem?.GetChild<DbGcSystemPlain>();
					var systemGutter = systemPlain?.GetChild<DbGcSystemGutter>();
					if (null != systemGutter?.Gutter)
					{
						levelWidth = (float)systemGutter.Gutter.GutterDepth * _resizeCoef + GutterOffset * 2;
					}

					// maxHeight + _knotStandLength equals the ground line at PictureHeight −
					// GroundPos; testPointY holds PictureWidth / 2, the horizontal centre.
					double maxHeight = PictureHeight - GroundPos - _knotStandLength;
					double testPointY = PictureWidth / 2;

					using (IDrawBrush darkLinesBrush = _drawContext.CreateDrawHatchBrush(HatchStyle.DiagonalCross, CwColors.Black, CwSystemColors.WindowColor))
					{
						// создаем землю
						_drawContext.FillRectangle(darkLinesBrush, 0, (float)(maxHeight + _knotStandLength), (float)PictureWidth, GroundPos / 3);
					}

					// создаем торец земли
					_drawContext.DrawLine(PenBlack1, 0, (float)(maxHeight + _knotStandLength), (float)PictureWidth, (float)(maxHeight + _knotStandLength));

					// рисуем подпорку
					double supportY = _knotStandLength + maxHeight - 2;
					double supportX = testPointY - levelWidth / 2;
					double lengthSupport = 20 * _resizeCoef;
					double depthSupport = 5 * _resizeCoef;
					double lengthPerfo = 10 * _resizeCoef;
					double depthPerfo = 5 * _resizeCoef;

					// Each fixing square sits just above a foot segment; the feet extend
					// depthSupport + lengthSupport beyond each side of the U.
					RectangleF perfoRect = new RectangleF((float)(supportX - depthSupport - lengthSupport / 2 - lengthPerfo / 2), (float)(supportY - depthSupport - depthPerfo), (float)lengthPerfo, (float)depthPerfo);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, perfoRect);
					_drawContext.DrawRectangle(PenBlack1, perfoRect.X, perfoRect.Y, perfoRect.Width, perfoRect.Height);
					perfoRect = new RectangleF((float)(supportX + levelWidth + depthSupport + lengthSupport / 2 - lengthPerfo / 2), (float)(supportY - depthSupport - depthPerfo), (float)lengthPerfo, (float)depthPerfo);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, perfoRect);
					_drawContext.DrawRectangle(PenBlack1, perfoRect.X, perfoRect.Y, perfoRect.Width, perfoRect.Height);

					DrawPen penBlack = new DrawPen(CwColors.Black, (float)depthSupport);
					List<PointF> points = new List<PointF>
				                {
					                new PointF((float) (supportX - depthSupport - lengthSupport), (float) supportY),
					                new PointF((float) (supportX), (float) supportY),
					                new PointF((float) (supportX), (float) (supportY - levelHeight)),
					                new PointF((float) (supportX + levelWidth), (float) (supportY - levelHeight)),
					                new PointF((float) (supportX + levelWidth), (float) supportY),
					                new PointF((float) (supportX + levelWidth + depthSupport + lengthSupport), (float) supportY)
				                };

					_drawContext.DrawLines(penBlack, points.ToArray());

					// For ground installs the transform is reset and the gutter's baseline
					// recomputed from GroundPos and the cramp height; other installs place the
					// gutter in the turned frame.
					switch (_knot.InstallType)
					{
						case DbGcKnotInstallType.GROUND:
							_drawContext.ResetTransform();
							supportY = GroundPos + levelHeight;
							break;
					}

					// The gutter is centred on the picture using its shelf's scaled width and
					// rests 5 units plus GutterOffsetBottom above the cramp's top.
					DrawGutter(knotLevel, knotPlain, testPointY - LevelWidth1[knotLevel.Number][knotPlain.Number].Value / 2,
						supportY - (5) - GutterOffsetBottom - levelHeight);
				}
			}
		}

		/// <summary>
		/// Draws C or L brackets level by level: a top flange at the fixing point, a vertical web
		/// at _centerX and a bottom shelf carrying the gutter, each outlined twice ConsoleWidth
		/// apart. With a system the shelf width, inner height and level height come from the
		/// matching plain, scaled; without one the inner height is 200 and the level's Height is
		/// used without scaling.
		/// </summary>
		private void DrawLCBracket()
		{
			double consoleY = _floorY + _knotStandLength;

			double consoleOffset = _knotStandLength;
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				double gutterHeight = 0;

				double levelHeight = knotLevel.Height;
				if (_knot.InstallType == DbGcKnotInstallType.CEIL)
				{
					// On ceilings the level offset starts as an equal share of the stand length
					// per level number (level 1 at 0, level 2 at one share); a matching system
					// plain replaces it below.
					levelHeight = (_knotStandLength / _knot.LevelCount) * (knotLevel.Number - 1);
				}
				DbGcSystemPlain systemPlain = null;
				foreach (var knotPlain in knotLevel.Plains)
				{
					// With several shelves on a level, shelf "2" extends right and all others
					// left; a lone shelf extends right.
					int consoleOrient = 1;
					if (knotLevel.Plains.Count > 1)
					{
						consoleOrient = -1;
						if (knotPlain.Number == "2")
						{
							consoleOrient = 1;
						}
					}

					double testHeight = _knotStandLength / _knot.LevelCount;
					double levelWidth = LevelWidth;
					if (_gcSystem == null)
					{
						testHeight = 200;
					}
					else
					{
						testHeight = 0;
						DbGcSystemPlain systemPlain1 = null;
						foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
						{
							if (item.LayerNumber == knotLevel.Number
							    && item.Number == knotPlain.Number)
							{
								systemPlain1 = item;
								break;
							}
						}

						if (systemPlain1 != null)
						{
							DbGcSystemGutter systemGutt = systemPlain1.GetChild<DbGcSystemGutter>();
							if (false == systemPlain1.WidthSelection.EqualsWithEpsilon(0))
							{
								levelWidth = (float)systemPlain1.WidthSelection * _resizeCoef;
							}

							if (false == systemPlain1.HeightSelection.EqualsWithEpsilon(0))
							{
								testHeight = (float)systemPlain1.HeightSelection * _resizeCoef;
							}

							levelHeight = systemPlain1.LevelHeight * _resizeCoef;
							if (knotPlain.Number == "2")
							{
								systemPlain = systemPlain1;
							}

						}
					}

					if (testHeight > gutterHeight)
					{
						gutterHeight = testHeight;
					}

					// The frame adds a GutterOffset margin on each side of the gutter width.
					levelWidth += GutterOffset * 2;

					// consoleY is the bracket's top: up from the base line by the level offset and
					// by the bracket's inner height.
					consoleY = _floorY + consoleOffset;
					consoleY -= testHeight;
					consoleY -= (float)levelHeight;

					double startX = _centerX;

					List<PointF> startPoints = new List<PointF> { };
					List<PointF> endPoints = new List<PointF> { };

					double startConsoleX = 0;
					// Ceiling brackets get a top flange a quarter of the frame width long;
					// otherwise the flange is only ConsoleWidth.
					if (_knot.InstallType == DbGcKnotInstallType.CEIL)
					{
						startConsoleX = levelWidth / 4;
					}

					// startPoints trace the outer outline from the flange tip round to the shelf
					// tip and endPoints the inner outline ConsoleWidth inside it; the nested
					// blocks only group these steps.
					startPoints.Add(new PointF((float)(startX + ((startConsoleX + ConsoleWidth) * consoleOrient)),
						(float)(consoleY + ConsoleWidth)));
					PointF point;
					{
						//укосина с конца
						point = new PointF((float)(startX + ((startConsoleX + ConsoleWidth) * consoleOrient)), (float)(consoleY));
						startPoints.Add(point);
						endPoints.Add(new PointF(point.X, (float)(point.Y + ConsoleWidth)));
						// полка начало внизу
						{
							point = new PointF((float)startX, (float)consoleY);
							startPoints.Add(point);
							endPoints.Add(new PointF((float)(point.X + ConsoleWidth * consoleOrient), (float)(point.Y + ConsoleWidth)));
							{
								point = new PointF((float)startX, (float)(consoleY + testHeight));
								startPoints.Add(point);
								endPoints.Add(new PointF((float)(point.X + ConsoleWidth * consoleOrient), (float)(point.Y - ConsoleWidth)));
								{
									point = new PointF((float)(startX + ((levelWidth + ConsoleWidth) * consoleOrient)),
										(float)(consoleY + testHeight));
									startPoints.Add(point);
									endPoints.Add(new PointF(point.X, (float)(point.Y - ConsoleWidth)));
									startPoints.Add(new PointF((float)(startX + ((levelWidth + ConsoleWidth) * consoleOrient)),
										(float)(consoleY + testHeight - ConsoleWidth)));

									// отрисовываем
									_drawContext.DrawLines(PenBlack3, startPoints.ToArray());
									_drawContext.DrawLines(PenBlack3, endPoints.ToArray());

									DrawGutter(knotLevel, knotPlain, startX + ((ConsoleWidth + GutterOffset) * consoleOrient),
										consoleY - ConsoleWidth + testHeight - GutterOffsetBottom);

									// Only the last level gets a width dimension, labelled with
									// the frame width minus margins divided back to model units: a
									// 150 frame with 10-unit margins at coefficient 0.5 reads (150
									// − 20) / 0.5 = 260.
									if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
									{
										// нарисовать размер
										double dLength = (levelWidth - (GutterOffset * 2));
										dLength /= _resizeCoef;

										DrawPlainWidth(DoubleParser.ToString(dLength, null), knotLevel, knotPlain, _centerX, consoleY + testHeight,
											levelWidth + ConsoleWidth, dLength);
									}
								}
							}
						}
					}
				}
				consoleY += gutterHeight + ConsoleWidth * 2;

				// Level heights are skipped only for ceiling brackets without a system;
				// systemPlain is the matched plain of shelf "2", so a level without one uses the
				// knot level's Height.
				if (_gcSystem != null || _knot.InstallType != DbGcKnotInstallType.CEIL)
				{
					DrawLevelHeight(knotLevel, systemPlain, _centerX + ConsoleWidth + (LevelWidth + (GutterOffset * 2)));
				}
			}
		}

		/// <summary>
		/// Draws a free-standing support: one post centred on _centerX for the full stand length, a
		/// centred profile per shelf with its gutter, level marks, a width dimension for the last
		/// level, and a base crossbar with two bolt slots.
		/// </summary>
		private void DrawSupportProfile()
		{
			// рисуем опоры
			_drawContext.DrawRectangle(PenBlack3, (float)(_centerX - StandWidth / 2), (float)(_floorY), (float)(StandWidth), (float)(_knotStandLength));

			// обходим уровни
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				// обходим полки
				foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
				{
					double startProfileX = _centerX - LevelWidth1[knotLevel.Number][knotPlain.Number].Value / 2;
					double startProfileY = (float)(_knotStandLength + _floorY - (knotLevel.Height * _resizeCoef));

					// рисуем профиль
					_drawContext.DrawRectangle(PenBlack3, (float)(startProfileX), (float)(startProfileY),
						(float)(LevelWidth1[knotLevel.Number][knotPlain.Number].Value), ProfileWidth);

					// The gutter starts at the profile's left edge instead of being inset by a
					// margin.
					DrawGutter(knotLevel, knotPlain, startProfileX, startProfileY - GutterOffsetBottom);
				}

				DrawLevelHeight(knotLevel, _centerX + LevelWidth);
			}

			if (_knot.Stand.Levels.Count > 0)
			{
				DrawLevelWidth(_knot.Stand.Levels[_knot.Stand.Levels.Count - 1], _centerX);
			}

			// рисуем траверсу
			double tranverseY = _knotStandLength + _floorY - StandWidth / 3;
			RectangleF tranverseRectangle = new RectangleF((float)(_centerX - (StandWidth * 2)), (float)tranverseY,
				(float)(StandWidth * 2 * 2), (float)(StandWidth / 3));
			_drawContext.FillRectangle(_drawContext.Brushes.Window, tranverseRectangle);
			_drawContext.DrawRectangle(PenBlack3, tranverseRectangle.X, tranverseRectangle.Y, tranverseRectangle.Width, tranverseRectangle.Height);

			tranverseRectangle = new RectangleF((float)(_centerX - (StandWidth * 1) - (StandWidth * 0.75) + ((StandWidth / 8))),
				(float)(tranverseY - StandWidth / 2 / 2), (float)(StandWidth / 2), (float)(StandWidth / 2 / 2));
			_drawContext.FillRectangle(_drawContext.Brushes.Black, tranverseRectangle);
			tranverseRectangle.X += (float)((StandWidth * 2) + (StandWidth * 0.75));
			_drawContext.FillRectangle(_drawContext.Brushes.Black, tranverseRectangle);
		}

		private void DrawStudProfile()
		{
			DrawStudProfile(true);
		}

		/// <summary>
		/// Draws threaded studs with nuts and, when hasPlain is true, a profile per shelf. One stud
		/// stands at _centerX; TWO and BACK_TO_BACK place two studs symmetrically around it,
		/// middleOffset apart. Each stud is a hatched strip with a thinner outline for the rod, a
		/// black nut at the top and one at every level.
		/// </summary>
		private void DrawStudProfile(bool hasPlain)
		{
			double middleOffset = 0;

			int middleOffsetRepeatCount = 1;
			if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
			{
				// TWO spaces the studs by the widest frame plus one stud width so the shelf fits
				// between; at coefficient 1 with LevelWidth 200 that is 200 + 10 + 40 = 250, studs
				// at _centerX ± 125. BACK_TO_BACK puts them two stud widths apart.
				middleOffset = (LevelWidth + StudWidth + (GutterOffset * 2));
				middleOffsetRepeatCount = 2;
			}

			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
			{
				middleOffset = StudWidth * 2;
				middleOffsetRepeatCount = 2;
			}

			double startStudX = _centerX - middleOffset * 0.5;
			for (int offsetRepeatIndex = 0; offsetRepeatIndex < middleOffsetRepeatCount; offsetRepeatIndex++)
			{
				// рисуем пенал
				RectangleF studRectangle;

				using (IDrawBrush darkLinesBrush = _drawContext.CreateDrawHatchBrush(HatchStyle.Horizontal, CwColors.Black, CwSystemColors.WindowColor))
				{
					_drawContext.FillRectangle(darkLinesBrush, (float)(startStudX + middleOffset * offsetRepeatIndex - StudWidth * 0.5),
						(float)(_floorY), (float)(StudWidth), (float)(_knotStandLength));
				}

				_drawContext.DrawRectangle(PenBlack1, (float)(startStudX + middleOffset * offsetRepeatIndex - StudWidth * 0.25),
					(float)(_floorY), (float)(StudWidth * 0.5), (float)(_knotStandLength));
				studRectangle = new RectangleF((float)(startStudX + middleOffset * offsetRepeatIndex - StudWidth),
					(float)(_floorY), (float)(StudWidth * 2), (float)(StudWidth));
				_drawContext.FillRectangle(_drawContext.Brushes.Black, studRectangle);
				_drawContext.DrawRectangle(PenBlack1, studRectangle.X, studRectangle.Y, studRectangle.Width, studRectangle.Height);

				// обходим уровни
				foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
				{
					float startLevelY = (float)(_knotStandLength + _floorY - (knotLevel.Height * _resizeCoef));
					// With a profile the nut sits ProfileWidth below the level line, under it.
					// Without one, on TWO structures the nut is raised by half the gutter height
					// plus one stud width for each shelf of the level that has a gutter, which for
					// one shelf matches the height of the hook lines drawn below.
					double height = ProfileWidth;
					if (!hasPlain)
					{
						height = 0;
						if (_knot.StructureType == DbGcKnotStandStructureType.TWO) // только при обычном расположении
						{
							// обходим полки
							foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
							{
								if (null != _gcSystem)
								{
									DbGcSystemPlain systemPlain = null;
									foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
									{
										if (knotLevel.Number == item.LayerNumber
										    && item.Number == knotPlain.Number)
										{
											systemPlain = item;
											break;
										}
									}

									DbGcSystemGutter systemGutter = systemPlain?.GetChild<DbGcSystemGutter>();
									if (null != systemGutter && null != systemGutter.Gutter)
									{
										height -= (float)(systemGutter.Gutter.GutterHeight * _resizeCoef) / 2 + StudWidth;
									}
								}
							}
						}
					}

					studRectangle = new RectangleF((float)(startStudX + middleOffset * offsetRepeatIndex - StudWidth), (float)(startLevelY + height),
						(float)(StudWidth * 2), (float)(StudWidth));
					_drawContext.FillRectangle(_drawContext.Brushes.Black, studRectangle);
					_drawContext.DrawRectangle(PenBlack1, studRectangle.X, studRectangle.Y, studRectangle.Width, studRectangle.Height);
				}
			}

			// обходим уровни
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				// обходим полки
				foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
				{
					double startLevelX = 0;
					double levelFrameWidth = 0;
					// TWO and BACK_TO_BACK use the widest frame for every shelf; a single stud
					// uses the shelf's own scaled width.
					if (_knot.StructureType == DbGcKnotStandStructureType.TWO ||
						_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
					{
						levelFrameWidth = LevelWidth + GutterOffset * 2;
					}
					else
					{
						levelFrameWidth = LevelWidth1[knotLevel.Number][knotPlain.Number].Value;
					}

					startLevelX = _centerX - levelFrameWidth / 2;

					float startLevelY = (float)(_knotStandLength + _floorY - (knotLevel.Height * _resizeCoef));
					// A profile is drawn only for a non-zero scaled width; it reaches two stud
					// widths past each side of the frame to the studs, and its white fill covers
					// the stud hatching behind it.
					if (hasPlain && false == LevelWidth1[knotLevel.Number][knotPlain.Number].Value.EqualsWithEpsilon(0))
					{
						// рисуем профиль
						RectangleF studRectangle = new RectangleF((float)(startLevelX - (StudWidth * 2)),
							startLevelY, (float)(levelFrameWidth + (StudWidth * (2 * 2)) + (GutterOffset * 2)),
							(float)(ProfileWidth));
						studRectangle =  new RectangleF((float)(startLevelX - (StudWidth * 2)),
							startLevelY, (float)(levelFrameWidth + (StudWidth * (2 * 2))),
							(float)(ProfileWidth));
						_drawContext.FillRectangle(_drawContext.Brushes.White, studRectangle);
						// рисуем уголок жеска
						_drawContext.DrawRectangle(new DrawPen(CwColors.Black, 3), studRectangle.X, studRectangle.Y,
							studRectangle.Width, studRectangle.Height);
					}

					if (_gcSystem != null)
					{
						DbGcSystemPlain systemPlain = null;
						foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
						{
							if (knotLevel.Number == item.LayerNumber
								&& item.Number == knotPlain.Number)
							{
								systemPlain = item;
								break;
							}
						}

						DbGcSystemGutter gutter = systemPlain?.GetChild<DbGcSystemGutter>();

						if (gutter != null && gutter.Gutter != null)
						{
							double gutterWidth = (float)gutter.Gutter.GutterDepth * _resizeCoef;

							// The gutter is centred on the frame; with a profile it sits
							// GutterOffsetBottom above the level line, without one its bottom lies
							// on the line.
							double gutterStartX = startLevelX + levelFrameWidth / 2 - gutterWidth / 2;
							double startGutterY = (startLevelY - GutterOffsetBottom);

							if (!hasPlain)
							{
								startGutterY = (startLevelY);
							}

							DrawGutter(knotLevel, knotPlain, gutterStartX, startGutterY);

							// Without a profile on TWO structures the gutter hangs from two hooks,
							// each running in from beyond a stud to just inside the gutter wall
							// and then down.
							if (_knot.StructureType == DbGcKnotStandStructureType.TWO && !hasPlain)
							{
								DrawPen penBlack = new DrawPen(CwColors.Black, 2);

								List<PointF> points = new List<PointF>
						        {
							        new PointF((float) (startLevelX + levelFrameWidth + StudWidth * 2),
								        (float) (startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 - StudWidth)),
							        new PointF((float) (startLevelX + levelFrameWidth - (GutterOffset * 3 / 4)),
								        (float) (startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 - StudWidth)),
							        new PointF((float) (startLevelX + levelFrameWidth - (GutterOffset * 3 / 4)),
								        (float) (startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 + GutterOffset * 3 / 4))
						        };
								_drawContext.DrawLines(penBlack, points.ToArray());

								points = new List<PointF>
						        {
							        new PointF((float) (startLevelX + (GutterOffset * 3 / 4)),
								        (float) (startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 - StudWidth)),
							        new PointF((float) (startLevelX + (GutterOffset * 3 / 4)),
								        (float) (startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 + GutterOffset * 3 / 4))
						        };
								points.Add(new PointF((float)(startLevelX - StudWidth * 2), (float)(startGutterY - gutter.Gutter.GutterHeight * _resizeCoef / 2 - StudWidth)));
								_drawContext.DrawLines(penBlack, points.ToArray());
							}

							// Like the gutter, this width dimension is drawn only when the shelf
							// has a system gutter; it is centred on _centerX and uses the shelf's
							// scaled width.
							if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
							{
								// нарисовать размер
								double dOriginalLength = LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue;
								string strPlainWidth = DoubleParser.ToString(dOriginalLength, null);
								double dLength = LevelWidth1[knotLevel.Number][knotPlain.Number].Value;


								DrawPlainWidth(strPlainWidth, knotLevel, knotPlain, _centerX - dLength / 2,
									_knotStandLength + _floorY, dLength, dOriginalLength);
							}
						}
					}
				}

				DrawLevelHeight(knotLevel, _centerX + LevelWidth);
			}
		}

		private void DrawStud()
		{
			DrawStudProfile(false);
		}

		/// <summary>
		/// Draws a base plate with two fixing holes, for ceiling and ground installs only. On the
		/// ceiling the plate starts at _floorY with the holes just below it; on the ground it ends
		/// at the base line with the holes above. The holes sit StandWidth / 8 in from each end:
		/// for a 4-StandWidth plate they span 1/8 to 5/8 and 27/8 to 31/8 of a StandWidth from
		/// startX.
		/// </summary>
		private void DrawPostHeel(double startX, double length)
		{
			if (_knot.InstallType != DbGcKnotInstallType.GROUND && _knot.InstallType != DbGcKnotInstallType.CEIL)
			{
				return;
			}

			double y;
			var offsetWidth = 1.0;

			if (_knot.InstallType == DbGcKnotInstallType.CEIL)
			{
				y = _floorY;
				offsetWidth = StandWidth / 2;
			}
			else
			{
				y = _knotStandLength + _floorY - (StandWidth / 2);
				offsetWidth = -StandWidth / 4;
			}

			// рисуем основание стойки
			RectangleF heelRectangle = new RectangleF((float)(startX), (float)(y), (float)length, (float)(StandWidth / 2));
			_drawContext.FillRectangle(_drawContext.Brushes.Window, heelRectangle);
			_drawContext.DrawRectangle(PenBlack3, heelRectangle.X, heelRectangle.Y, heelRectangle.Width, heelRectangle.Height);

			// рисуем крепежные отверстия
			heelRectangle = new RectangleF((float)(startX + StandWidth / 8), (float)(y + offsetWidth),
				(float)(StandWidth / 2), (float)(StandWidth / 4));
			_drawContext.FillRectangle(_drawContext.Brushes.Black, heelRectangle);
			heelRectangle.X += (float)(length - StandWidth / 8 * 2 - StandWidth / 2);
			_drawContext.FillRectangle(_drawContext.Brushes.Black, heelRectangle);
		}

		/// <summary>
		/// Draws one post at _centerX, or two symmetric posts for TWO and BACK_TO_BACK: TWO spaces
		/// them one frame plus one StandWidth apart, BACK_TO_BACK puts them side by side. Each post
		/// gets its own 4-StandWidth plate centred on it, except BACK_TO_BACK, whose single
		/// 5-StandWidth plate runs from _centerX − 2.5 to + 2.5 StandWidths under both.
		/// </summary>
		private void DrawPost()
		{
			double middleOffset = 0;

			int middleOffsetRepeatCount = 1;
			if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
			{
				middleOffset = LevelWidth + GutterOffset * 2 + StandWidth;
				middleOffsetRepeatCount = 2;
			}
			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
			{
				middleOffset = StandWidth;
				middleOffsetRepeatCount = 2;
			}
			double startPostX = _centerX - middleOffset * 0.5;
			for (int offsetRepeatIndex = 0; offsetRepeatIndex < middleOffsetRepeatCount; offsetRepeatIndex++)
			{
				// рисуем стойку
				_drawContext.DrawRectangle(PenBlack3, (float)(startPostX + middleOffset * offsetRepeatIndex - StandWidth / 2), (float)(_floorY), (float)StandWidth, (float)(_knotStandLength)); // допущение

				if (_knot.StructureType != DbGcKnotStandStructureType.BACK_TO_BACK)
				{
					DrawPostHeel(startPostX + middleOffset * offsetRepeatIndex - (StandWidth * 2), (StandWidth * 4));
				}
			}
			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
			{
				DrawPostHeel(startPostX - (StandWidth * 2), (StandWidth * 5));
			}
		}

		/// <summary>
		/// Draws the post, then for each shelf a console or profile fixed to a post face, its
		/// gutter and, on the last level, its width dimension. standCenter is that face: the right
		/// face by default, the left face for shelves other than "2" when a level has several; for
		/// BACK_TO_BACK these are the outer faces of the paired posts.
		/// </summary>
		private void DrawPostProfileOrConsole()
		{
			// рисуем стойку
			DrawPost();

			// обходим уровни
			foreach (DbGcKnotLevel knotLevel in _knot.Stand.Levels)
			{
				// обходим полки
				foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
				{
					double standCenter = _centerX + StandWidth / 2;
					if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
					{
						standCenter += StandWidth / 2;
					}
					float levelY = (float)(_knotStandLength + _floorY - (knotLevel.Height * _resizeCoef));

					double startLevelX = standCenter;

					double levelFrameWidth = LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2);

					int consoleOrient = 1;
					if (knotLevel.Plains.Count > 1)
					{
						if (knotPlain.Number == "2")
						{
							consoleOrient = 1;
						}
						else
						{
							if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
							{
								standCenter -= StandWidth * 2;
							}
							else
							{
								standCenter -= StandWidth;
							}

							// Left shelves start one frame width left of the face, and orient −1
							// makes DrawConsoleOrProfile draw the console from the face outward to
							// the left.
							startLevelX = standCenter - (LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2));
							consoleOrient = -1;
						}
					}

					// TWO places the shelf between the posts, centred on _centerX, for either
					// side.
					if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
					{
						startLevelX = _centerX - levelFrameWidth / 2;
					}

					DrawConsoleOrProfile(startLevelX, levelFrameWidth, levelY, consoleOrient);

					DbGcSystemGutter systemGutt = GetGutter(knotLevel, knotPlain);
					if (null != systemGutt)
					{
						// Gutters start GutterOffset out from the face, with one more StandWidth
						// added for BACK_TO_BACK; TWO centres the gutter on _centerX by its scaled
						// depth.
						double gutterCenterX = standCenter + (GutterOffset * consoleOrient);
						if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
						{
							gutterCenterX += StandWidth * consoleOrient;
						}
						if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
						{
							gutterCenterX = (float)((_centerX) - (systemGutt.Gutter.GutterDepth * _resizeCoef) / 2);
						}
						DrawGutter(knotLevel, knotPlain, gutterCenterX, levelY - GutterOffsetBottom);
					}

					if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
					{
						// нарисовать размер
						string strPlainWidth = DoubleParser.ToString(LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue, null);
						double dLength = LevelWidth1[knotLevel.Number][knotPlain.Number].Value + (GutterOffset * 2);
						double standMiddle = standCenter;
						if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
						{
							standMiddle = startLevelX;
						}

						DrawPlainWidth(strPlainWidth, knotLevel, knotPlain, standMiddle,
							_knotStandLength + _floorY, dLength, LevelWidth1[knotLevel.Number][knotPlain.Number].OriginalValue);
					}
				}

				// The height mark goes past the widest frame on the right, whichever side the
				// shelves are on.
				DrawLevelHeight(knotLevel, _centerX + (StandWidth / 2) + (LevelWidth + (GutterOffset * 2)));
			}
		}

		/// <summary>
		/// Draws the shelf body: a ProfileWidth-high rectangle for PROFILE levels, a tapered
		/// outline for CONSOLE levels, and nothing for other level types. For a left console startX
		/// moves to the frame's right end so the outline starts at the post face and runs left.
		/// </summary>
		private void DrawConsoleOrProfile(double startX, double levelWidth, double startY, int consoleOrient)
		{
			if (_knot.LevelType == DbGcKnotLevelType.PROFILE)
			{
				// рисуем профиль
				_drawContext.DrawRectangle(PenBlack3, (float)(startX), (float)(startY), (float)(levelWidth), ProfileWidth);
			}
			else
			{
				if (_knot.LevelType == DbGcKnotLevelType.CONSOLE)
				{
					if (consoleOrient < 0)
					{
						startX += levelWidth;
					}

					List<PointF> points = new List<PointF>
				                {
					                new PointF((float) (startX), (float) (startY)),
					                new PointF((float) (startX + levelWidth * consoleOrient), (float) (startY)),
					                new PointF((float) (startX + levelWidth * consoleOrient), (float) (startY + (ConsoleForPostWidth * 0.4))),
					                new PointF((float) (startX), (float) (startY + ConsoleForPostWidth))
				                };
					_drawContext.DrawPolygon(PenBlack3, points.ToArray());
				}
			}
		}

		/// <summary>
		/// Draws width dimensions for each shelf of one level, and only when a system is present.
		/// startX is reassigned in the loop, so the half-StandWidth shifts add up: for shelves "1"
		/// then "2" the first starts StandWidth / 2 left of the given X and the second back at it.
		/// </summary>
		private void DrawLevelWidth(DbGcKnotLevel level, double startX)
		{
			// нет системы - не рисуем
			if (null == _gcSystem)
			{
				return;
			}

			double startY = _knotStandLength + _floorY;

			foreach (DbGcKnotPlain knotPlain in level.Plains)
			{
				string strPlainWidth = DoubleParser.ToString(LevelWidth1[level.Number][knotPlain.Number].OriginalValue, null);

				double length = LevelWidth1[level.Number][knotPlain.Number].Value + (GutterOffset * 2);

				if (level.Plains.Count > 1)
				{
					if (knotPlain.Number == "2")
					{
						startX += StandWidth / 2;
					}
					else
					{
						startX -= StandWidth / 2;
					}
				}
				else
				{
					startX += StandWidth / 2;
				}

				DrawPlainWidth(strPlainWidth, level, knotPlain, startX, startY, length, LevelWidth1[level.Number][knotPlain.Number].OriginalValue);
			}
		}

		/// <summary>
		/// Draws a horizontal width dimension from startX over length, to the right, or to the left
		/// for shelves other than "2" on a multi-shelf level. The line is lowered 1.7 text heights,
		/// with 15-degree arrowheads 12.5 long (about 12.07 across, 3.24 up or down), end ticks 10
		/// each way and the label centred above. The record is added even with DrawDimensions off,
		/// then at the unlowered startY.
		/// </summary>
		private void DrawPlainWidth(string str, DbGcKnotLevel level, DbGcKnotPlain knotPlain, double startX, double startY, double length, double value)
		{
			int consoleOrient = 1;
			if (level.Plains.Count > 1)
			{
				if (knotPlain.Number == "2")
				{
					consoleOrient = 1;
				}
				else
				{
					consoleOrient = -1;
				}
			}
			else
			{
				consoleOrient = 1;
			}

			string fontName = _drawContext.DefaultFontName;
			var fontSize = 20;
			SizeF sizeStr = _drawContext.MeasureString(str, fontName, fontSize);
			if (_options.DrawDimensions)
			{
				// рисуем размер полки
				startY += sizeStr.Height * 1.7f;
				_drawContext.DrawLine(
					DrawPens.Black, (float)(startX), (float)(startY), (float)(startX + length * consoleOrient), (float)(startY));
				//Рисуем стрелочки
				double dX = 12.5 * Math.Cos(15 * Math.PI / 180);
				double dY = 12.5 * Math.Sin(15 * Math.PI / 180);
				_drawContext.DrawLine(DrawPens.Black, (float)(startX), (float)(startY), (float)(startX + dX * consoleOrient), (float)(startY + dY));
				_drawContext.DrawLine(DrawPens.Black, (float)(startX), (float)(startY), (float)(startX + dX * consoleOrient), (float)(startY - dY));

				_drawContext.DrawLine(DrawPens.Black, (float)(startX + length * consoleOrient), (float)(startY),
					(float)(startX + length * consoleOrient - dX * consoleOrient), (float)(startY + dY));
				_drawContext.DrawLine(DrawPens.Black, (float)(startX + length * consoleOrient), (float)(startY),
					(float)(startX + length * consoleOrient - dX * consoleOrient), (float)(startY - dY));
				_drawContext.DrawLine(DrawPens.Black, (float)startX, (float)(startY - 10), (float)startX, (float)(startY + 10));
				_drawContext.DrawLine(DrawPens.Black, (float)(startX + length * consoleOrient), (float)((startY) - 10),
					(float)(startX + length * consoleOrient), (float)((startY) + 10));

				// рисуем ширину коробки
				_drawContext.DrawString(str, fontName, fontSize, _drawContext.Brushes.Black, new PointF((float)(startX + length / 2 * consoleOrient - sizeStr.Width / 2), (float)(startY - (sizeStr.Height * 1.1f))));
			}

			_dimensions.Add(CreatePlainWidthDimension(startX, startY, length * consoleOrient, str, value));
		}

		/// <summary>
		/// Labels the stand top with its elevation and records two elevation dimensions, top and
		/// base, which FillVericalDimensionLevels later pairs with the level marks. Values are
		/// model units shown divided by 1000 with three decimals: length 400 at coefficient 0.2
		/// plus base level 500 gives 2500, labelled +2.500. The label sits against the right edge
		/// of the picture.
		/// </summary>
		private void DrawFloorHeight(double standLength)
		{
			var pPoint = PictureWidth;
			var floorHeight = _floorY;

			double standHeight = standLength / _resizeCoef + (float)_options.BaseLevel;
			string strFloor = (standHeight / 1000).ToString("F3", CultureInfo.InvariantCulture);
			double baseLevel = (float)_options.BaseLevel;
			string absStrFloor = (baseLevel / 1000).ToString("F3", CultureInfo.InvariantCulture);

			string fontName = _drawContext.DefaultFontName;
			var fontSize = 20;

			// The plus sign depends on the knot's model Stand.Length plus the base level, not on
			// the length passed in.
			if (_knot.Stand.Length + _options.BaseLevel >= 0)
			{
				strFloor = "+" + strFloor;
			}

			if (_options.BaseLevel >= 0)
			{
				absStrFloor = "+" + absStrFloor;
			}

			SizeF strSize = _drawContext.MeasureString(strFloor, fontName, fontSize);
			floorHeight += strSize.Height * 1.75f;
			pPoint -= strSize.Width * 1.2f;


			if (_options.DrawDimensions)
			{
				// рисуем размер полки
				DrawPen levelPen = new DrawPen(CwColors.Black, 1);
				_drawContext.DrawLine(levelPen, pPoint, floorHeight, pPoint + strSize.Width, floorHeight);
				// рисуем линию к стене
				_drawContext.DrawLine(levelPen, pPoint, floorHeight, pPoint, _floorY);
				//Рисуем стрелочки
				double dX = 12.5 * Math.Cos(45 * Math.PI / 180);
				double dY = 12.5 * Math.Sin(45 * Math.PI / 180);

				// снизу
				_drawContext.DrawLine(levelPen, pPoint, _floorY, (float)(pPoint + dX), (float)(_floorY + dY));
				_drawContext.DrawLine(levelPen, pPoint, _floorY, (float)(pPoint - dX), (float)(_floorY + dY));

				// рисуем ширину полки(сверху)
				_drawContext.DrawString(strFloor, fontName, fontSize, _drawContext.Brushes.Black, new PointF((float)(pPoint), (float)(floorHeight - (strSize.Height * 1.1f))));
			}

			// Top elevation at _floorY and base elevation at _floorY + standLength, both at
			// _centerX, recorded even when DrawDimensions is off.
			_dimensions.Add(CreateLevelHeightDimension(standHeight, strFloor, _centerX, _floorY, true));
			// нарисуем от нуля
			_dimensions.Add(CreateLevelHeightDimension(baseLevel, absStrFloor, _centerX, _floorY + standLength, true));
		}

		// рисуем вертикальные размеры стоек
		private void DrawStandHeight(double height, double startX, double startY, bool left)
		{
			// The label divides the drawn height back to model units, so 400 at coefficient 0.2
			// reads 2000. The stand record is added first, whatever DrawDimensions says, and uses
			// _knotStandLength and _centerX instead of the arguments. The line runs down from
			// _floorY at x = startX; with left set the rotated label is shifted by its width.
			string strLength = DoubleParser.ToString(height / _resizeCoef, null);

			_dimensions.Add(CreateStandDimension(_knotStandLength, _centerX, _floorY, strLength));

			if (_options.DrawDimensions)
			{
				//Рисуем размер стойки
				_drawContext.DrawLine(PenBlack1, startX, _floorY, startX, _floorY + height);
				// рисуем штрихи
				_drawContext.DrawLine(PenBlack1, startX - 10, _floorY, startX + 10, _floorY);
				_drawContext.DrawLine(PenBlack1, startX - 10, _floorY + height, startX + 10, _floorY + height);
				//Рисуем стрелочки
				double dY = 25 * Math.Sin(15 * Math.PI / 180);
				double dX = 25 * Math.Cos(15 * Math.PI / 180);
				_drawContext.DrawLine(PenBlack1, startX, startY, (float)(startX + dY), (float)(startY + dX));
				_drawContext.DrawLine(PenBlack1, startX, startY, (float)(startX - dY), (float)(startY + dX));
				_drawContext.DrawLine(PenBlack1, startX, startY + height, (float)(startX + dY), (float)(startY + height - dX));
				_drawContext.DrawLine(PenBlack1, startX, startY + height, (float)(startX - dY), (float)(startY + height - dX));

				// рисуем высоту коробки
				double strY = startY + height / 2;
				string fontName = _drawContext.DefaultFontName;
				var fontSize = 20;
				SizeF sizeStr = _drawContext.MeasureString(strLength, fontName, fontSize);
				double strX = startX;

				if (left)
				{
					strX = startX - sizeStr.Width;
				}

				_drawContext.DrawString(
					strLength,
					fontName,
					fontSize,
					_drawContext.Brushes.Black,
					new PointF((float)(strX), (float)(strY)),
					90,
					PointF.Empty
					);
			}
		}

		private void DrawLevelHeight(DbGcKnotLevel level, double x)
		{
			DrawLevelHeight(level, null, x);
		}

		/// <summary>
		/// Marks a level's elevation at x: a 100-long tick starting 10 past x, a 25-high leader at
		/// its middle with 45-degree arrowheads, and the label above. The height comes from the
		/// system plain when given, else from the knot level; Height 1200, base level 0 and
		/// coefficient 0.2 put the mark 240 above the base line, reading +1.200. A PLAIN_LEVEL
		/// record is added either way.
		/// </summary>
		private void DrawLevelHeight(DbGcKnotLevel level, DbGcSystemPlain gcSystemPlain, double x)
		{
			double levelHeight = GetLevelHeight(level, gcSystemPlain); // высота уровеня с учетом выбора полок

			float height = (float)(_knotStandLength + _floorY - (levelHeight * _resizeCoef));
			string strHeight = ((levelHeight + _options.BaseLevel) / 1000).ToString("F3", CultureInfo.InvariantCulture);

			if (levelHeight + _options.BaseLevel >= 0)
			{
				strHeight = "+" + strHeight;
			}

			string fontName = _drawContext.DefaultFontName;
			var fontSize = 20;

			SizeF sizeText = _drawContext.MeasureString(strHeight, fontName, fontSize);

			// смещение для размера (чтобы не стоял рядом с полкой)
			double offsetX = x + 10;
			if (_options.DrawDimensions)
			{
				// рисуем размер полки
				_drawContext.DrawLine(PenBlack1, offsetX, height, offsetX + 100, height);

				// рисуем линию к высоте коробки
				_drawContext.DrawLine(PenBlack1, offsetX + 50, height, offsetX + 50, height - 25);
				double dX = 12.5 * Math.Cos(45 * Math.PI / 180);
				double dY = 12.5 * Math.Sin(45 * Math.PI / 180);
				// рисуем стрелочки
				_drawContext.DrawLine(PenBlack1, offsetX + 50, height, (float)(offsetX + 50.0 + dX), (float)(height - dY));
				_drawContext.DrawLine(PenBlack1, offsetX + 50, height, (float)(offsetX + 50.0 - dX), (float)(height - dY));
				// рисуем ширину полки(сверху)
				_drawContext.DrawLine(PenBlack1, offsetX + 50, height - 25, offsetX + 50 + sizeText.Width, height - 25);

				// рисуем высоту коробки
				_drawContext.DrawString(strHeight, fontName, fontSize, _drawContext.Brushes.Black, new PointF((float)(offsetX + 50), (float)((height - 25) - (sizeText.Height * 1.1f))));
			}
			_dimensions.Add(CreateLevelHeightDimension(levelHeight + _options.BaseLevel, strHeight, x, height));
		}

		private double GetLevelHeight(DbGcKnotLevel level, DbGcSystemPlain gcSystemPlain)
		{
			if (gcSystemPlain != null)
			{
				return gcSystemPlain.LevelHeight;
			}

			return level.Height;
		}

		/// <summary>
		/// Returns the gutter of the system plain matching the knot's level and shelf, or null when
		/// there is no system, no match or no gutter definition.
		/// </summary>
		private DbGcSystemGutter GetGutter(DbGcKnotLevel level, DbGcKnotPlain knotPlain)
		{
			DbGcSystemPlain systemPlain = GetSysPlain(level, knotPlain);

			DbGcSystemGutter gutter = GetGutter(systemPlain);
			return gutter;
		}

		/// <summary>
		/// Null unless the plain has a gutter child whose Gutter definition is set, so callers can
		/// dereference Gutter without further checks.
		/// </summary>
		private DbGcSystemGutter GetGutter(DbGcSystemPlain sysPlain)
		{
			DbGcSystemGutter gutter = sysPlain?.GetChild<DbGcSystemGutter>();
			if (null == gutter?.Gutter)
			{
				return null;
			}
			return gutter;
		}

		/// <summary>
		/// Linear search for the first system plain whose layer and number match; null without a
		/// system or a match.
		/// </summary>
		private DbGcSystemPlain GetSysPlain(DbGcKnotLevel level, DbGcKnotPlain knotPlain)
		{
			if (null == _gcSystem)
			{
				return null;
			}

			DbGcSystemPlain systemPlain = null;

			foreach (var item in _gcSystem.Children.OfType<DbGcSystemPlain>())
			{
				if (level.Number == item.LayerNumber
				    && item.Number == knotPlain.Number)
				{
					systemPlain = item;
					break;
				}
			}

			return systemPlain;
		}

		private void DrawGutter(DbGcKnotLevel level, DbGcKnotPlain knotPlain, double startX, double startY)
		{
			DbGcSystemPlain systemPlain = GetSysPlain(level, knotPlain);

			DrawGutter(systemPlain, startX, startY);
		}

		/// <summary>
		/// Draws one gutter as an open U, scaled from its definition, whose bottom-left corner is
		/// at (startX, startY). When the layer has more than one plain, plain "1" is moved one
		/// depth left, so callers pass the edge nearest the stand for both sides. The body style
		/// follows the gutter type; cover, partitions and a label over the rim come after.
		/// </summary>
		private void DrawGutter(DbGcSystemPlain sysPlain, double startX, double startY)
		{
			DbGcSystemGutter systemGutter = GetGutter(sysPlain);
			if (null == systemGutter)
			{
				return;
			}

			double height = systemGutter.Gutter.GutterHeight * _resizeCoef;
			double depth = systemGutter.Gutter.GutterDepth * _resizeCoef;

			int countPlains = 0;
			// Reads _gcSystem, which is set whenever a gutter was found, because plains are looked
			// up from it.
			foreach (var plain in _gcSystem.Plains)
			{
				if (plain.LayerNumber == sysPlain.LayerNumber)
				{
					countPlains++;
				}
			}

			if (countPlains > 1 && sysPlain.Number == "1")
			{
				startX -= depth;
			}

			// Corner order is top-left, bottom-left, bottom-right, top-right; DrawGutterCover and
			// DrawPartition index the same list.
			List<PointF> points = new List<PointF>
			{
				new PointF((float) startX, (float) (startY - height)),
				new PointF((float) startX, (float) startY),
				new PointF((float) (startX + depth), (float) startY),
				new PointF((float) (startX + depth), (float) (startY - height))
			};

			switch (systemGutter.Gutter.GutterType)
			{
				case ScsGutterType.UNKNOWN:
				case ScsGutterType.NOT_PERFO:
					DrawPen gutterPens = new DrawPen(CwColors.Black, 2);
					_drawContext.DrawLines(gutterPens, points.ToArray());
					gutterPens.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					break;
				// Perforated gutters draw both walls and the bottom as separate lines with a 5-on,
				// 1-off dash.
				case ScsGutterType.PERFO:
					DrawPen gutterPen = new DrawPen(CwColors.Black, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Custom, DashPattern = new[] { 5F, 1F } };
					_drawContext.DrawLine(gutterPen, (float)(points[0].X), (float)(points[0].Y), (float)(points[1].X), (float)(points[1].Y));
					_drawContext.DrawLine(gutterPen, (float)(points[1].X), (float)(points[1].Y), (float)(points[2].X), (float)(points[2].Y));
					_drawContext.DrawLine(gutterPen, (float)(points[3].X), (float)(points[3].Y), (float)(points[2].X), (float)(points[2].Y));
					break;
				// Wire mesh: the outline is inset by half of depth minus useful depth, with a
				// second outline further in; a zero inset is set to 1 so the shape and its circles
				// keep a size.
				case ScsGutterType.WIRED:
					DrawPen gutterPenWired = new DrawPen(CwColors.Black, 1);

					double usefullDpeth = (float)systemGutter.Gutter.GutterUsefullDepth * _resizeCoef;
					double offsetX = (depth - usefullDpeth) / 2;
					if (offsetX.EqualsWithEpsilon(0))
					{
						offsetX = 1;
					}

					// левый угол
					List<PointF> wiredPoints = new List<PointF>()
				                 {
					                 new PointF((float)(points[0].X + offsetX / 2), points[0].Y),
					                 new PointF((float)(points[1].X + offsetX / 2), (float)(points[1].Y - offsetX / 2)),
					                 new PointF((float)(points[2].X - offsetX / 2), (float)(points[2].Y - offsetX / 2)),
					                 new PointF((float)(points[3].X - offsetX / 2), points[3].Y),
					                 new PointF((float)(points[3].X - offsetX), points[3].Y),
					                 new PointF((float)(points[2].X - offsetX), (float)(points[2].Y - offsetX)),
					                 new PointF((float)(points[1].X + offsetX), (float)(points[1].Y - offsetX)),
					                 new PointF((float)(points[0].X + offsetX), points[0].Y)
				                 };
					_drawContext.DrawPolygon(gutterPenWired, wiredPoints.ToArray());

					var pointOffset = offsetX / 1.5;

					// круглые окна проволоки
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[0].X - pointOffset), (float)(wiredPoints[0].Y), (float)(pointOffset), (float)(pointOffset));
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[3].X), (float)(wiredPoints[3].Y), (float)(pointOffset), (float)(pointOffset));
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[1].X - pointOffset), (float)(wiredPoints[1].Y - pointOffset * 4), (float)(pointOffset), (float)(pointOffset));
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[2].X), (float)(wiredPoints[2].Y - pointOffset * 4), (float)(pointOffset), (float)(pointOffset));

					// размер
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[1].X + (pointOffset * 3)), (float)(wiredPoints[1].Y), (float)(pointOffset), (float)(pointOffset));
					_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[2].X - offsetX / 2 - pointOffset * 3), (float)(wiredPoints[2].Y), (float)(pointOffset), (float)(pointOffset));
					int countCell = 0;

					// countCell is the number of whole hundreds in the scaled depth; the extra
					// circles split the span between the inner corners into countCell + 1 equal
					// parts, so depth 250 gives 2 circles at thirds.
					if (depth >= 100)
					{
						countCell += ((int)depth / 100);
					}

					var pointWidth = (((wiredPoints[2].X - offsetX) - (wiredPoints[1].X + offsetX)) / (countCell + 1));

					for (int i = 1; i <= countCell; i++)
					{
						_drawContext.DrawEllipse(gutterPenWired, (float)(wiredPoints[1].X + offsetX + pointWidth * i - pointOffset), (float)(wiredPoints[1].Y), (float)(pointOffset), (float)(pointOffset));
					}
					break;
				// Ladder: two side rails and a bottom rung, each as thick as half the gap between
				// outer and useful size; a zero gap becomes 1 and the useful size shrinks so rails
				// and rung still end at the outer edges.
				case ScsGutterType.LADDER:
					{
						double usefullHeightLadder = (float)systemGutter.Gutter.GutterUsefullHeight * _resizeCoef;
						double usefullDpethLadder = (float)systemGutter.Gutter.GutterUsefullDepth * _resizeCoef;
						double offsetXLadder = (depth - usefullDpethLadder) / 2;
						double offsetYLadder = (height - usefullHeightLadder) / 2;
						if (offsetXLadder.EqualsWithEpsilon(0))
						{
							offsetXLadder = 1;
							usefullDpethLadder -= 2;
						}

						if (offsetYLadder.EqualsWithEpsilon(0))
						{
							offsetYLadder = 1;
							usefullHeightLadder -= 1;
						}

						List<RectangleF> gutterRects = new List<RectangleF>()
				                                {
					                                new RectangleF((float) startX, (float) (startY - height), (float) offsetXLadder,
						                                (float) height), new RectangleF((float) (startX + offsetXLadder + usefullDpethLadder),
						                                                                (float) (startY - height), (float) offsetXLadder, (float) height),
					                                new RectangleF((float) (startX + offsetXLadder), (float) (startY - height + usefullHeightLadder),
						                                (float) usefullDpethLadder, (float) offsetYLadder)
				                                };

						_drawContext.DrawRectangles(PenBlack1, gutterRects.ToArray());
						break;
					}
				// Unlisted gutter types throw ArgumentOutOfRangeException, which leaves
				// GeneratePicture through this call.
				default:
					throw new ArgumentOutOfRangeException();
			}

			DrawGutterCover(systemGutter, points);
			DrawPartition(systemGutter, points);

			string fontName = _drawContext.DefaultFontName;
			var fontSize = 20;
			SizeF stringSize = _drawContext.MeasureString(systemGutter.Label, fontName, fontSize);
			// The label is centred over the gutter's top, half a GutterOffset plus its own height
			// above the rim.
			PointF pntPos = new PointF((float)((((points[0].X) + (((points[3].X) - (points[0].X)) / (2))) - (stringSize.Width / 2))), (float)(((points[0].Y) - (GutterOffset / 2)) - (stringSize.Height)));
			_drawContext.DrawString(systemGutter.Label, fontName, fontSize, _drawContext.Brushes.Black, pntPos);
		}

		/// <summary>
		/// Dividers are placed only when the configuration names a partition series; count lines
		/// split the useful depth into count + 1 equal gaps, start after the wall inset and run
		/// from the rim down the useful height.
		/// </summary>
		private void DrawPartition(DbGcSystemGutter systemGutter, List<PointF> points)
		{
			int count = 0;

			double levelDepth = (float)systemGutter.Gutter.GutterDepth * _resizeCoef;
			double usefullDepth = (float)systemGutter.Gutter.GutterUsefullDepth * _resizeCoef;

			if (!string.IsNullOrEmpty(systemGutter.Configuration?.GutterPartition.GutterPartitionSeria))
			{
				float lineOffset = (float)(usefullDepth / (count + 1));
				double offsetStartX = points[0].X + (lineOffset + (levelDepth - usefullDepth) / 2);

				double usefullHeightLadder = (float)systemGutter.Gutter.GutterUsefullHeight * _resizeCoef;
				// рисуем разделители желоба

				DrawPen penPartition = new DrawPen(CwColors.Black, 2);
				for (int i = 0; i < count; i++)
				{
					penPartition.Width = 2;

					double startYPoint = points[0].Y;
					double finishYPoint = points[0].Y + usefullHeightLadder;

					_drawContext.DrawLine(penPartition, (float)(offsetStartX + (lineOffset * i)), (float)(startYPoint), (float)(offsetStartX + (lineOffset * i)), (float)(finishYPoint));
				}
			}
		}

		/// <summary>
		/// Draws a lid when the gutter is marked covered or a cover series is configured: a flat
		/// line half a GutterOffset above the rim, overhanging each wall by that amount, with ends
		/// turning down past the rim.
		/// </summary>
		private void DrawGutterCover(DbGcSystemGutter systemGutter, List<PointF> points)
		{
			if (null == systemGutter.Gutter)
			{
				return;
			}
			DrawPen gutterPen = new DrawPen(CwColors.Black, 2);
			string value = string.Empty;
			if (null != systemGutter.Configuration?.GutterSegment)
			{
				value = systemGutter.Configuration.GutterSegment.GutterCoverSeria;
			}

			if (systemGutter.Gutter.IsCovered || !string.IsNullOrEmpty(value))
			{
				double offset = GutterOffset / 2;
				List<PointF> list = new List<PointF>
			    {
				    new PointF((float) (points[0].X - offset), (float) (points[0].Y + offset)),
				    new PointF((float) (points[0].X - offset), (float) (points[0].Y - offset)),
				    new PointF((float) (points[3].X + offset), (float) (points[3].Y - offset)),
				    new PointF((float) (points[3].X + offset), (float) (points[3].Y + offset))
			    };
				_drawContext.DrawLines(gutterPen, list.ToArray());
			}
		}

		/// <summary>
		/// Sets _centerX and _floorY for the install surface, draws that surface when enabled, then
		/// the elevation label and, except for stand-less consoles and L brackets, the stand
		/// dimension. The shift of _centerX left by half the widest shelf applies to one-sided
		/// knots, but not to posts and supports on the ground, studs, wall installs or a perforated
		/// strap without levels.
		/// </summary>
		private void DrawInstallType()
		{
			double startBackPointY = 0;
			bool left = false;
			_floorY = 0;
			_centerX = 0;
			// стандартная стойка, не уголок
			bool isStartInstallPositionAsStandart = true;

			if (_knot.InstallType == DbGcKnotInstallType.GROUND)
			{
				isStartInstallPositionAsStandart = !(_knot.StandType == DbGcKnotStandType.POST || _knot.StandType == DbGcKnotStandType.SUPPORT);
			}

			isStartInstallPositionAsStandart = isStartInstallPositionAsStandart && _knot.KnotType == ScsGcStandType.ONE_SIDE;

			if (_knot.StandType == DbGcKnotStandType.STUD)
			{
				isStartInstallPositionAsStandart = _knot.StructureType != DbGcKnotStandStructureType.TWO;
			}

			if (_knot.StandType == DbGcKnotStandType.PERFOTAPE && _knot.LevelType == DbGcKnotLevelType.NO)
			{
				isStartInstallPositionAsStandart = false;
			}

			if (_knot.InstallType == DbGcKnotInstallType.WALL)
			{
				isStartInstallPositionAsStandart = false;
			}

			if (_knot.StandType == DbGcKnotStandType.STUD)
			{
				isStartInstallPositionAsStandart = false;
			}

			const float wallWidth = 10;

			using (IDrawBrush darkLinesBrush = _drawContext.CreateDrawHatchBrush(HatchStyle.WideUpwardDiagonal, CwColors.Black, CwSystemColors.WindowColor))
			{
				switch (_knot.InstallType)
				{
					// Ceiling: the stand hangs from a hatched band FloorPos thick and 16
					// StandWidths wide centred on _centerX; the stand dimension is drawn at x =
					// 10.
					case DbGcKnotInstallType.CEIL:
						// стена
						_floorY = FloorPos; // обход диагональной штриховки
						_centerX = PictureWidth / 2;
						if (isStartInstallPositionAsStandart)
						{
							_centerX -= LevelWidth / 2;
						}
						double wallStartX = _centerX - StandWidth * 8;
						double wallFinishX = _centerX + StandWidth * 8;
						if (_options.DrawInstallType)
						{
							_drawContext.FillRectangle(darkLinesBrush, wallStartX, 0, wallFinishX - wallStartX, _floorY);
							_drawContext.DrawLine(PenBlack3, wallStartX, _floorY, wallFinishX, _floorY);
						}

						startBackPointY = wallWidth;

						break;
					// Wall: _centerX lies one StandWidth off the wall strip and the stand is
					// centred vertically; the stand dimension moves to x = PictureWidth − 20 with
					// its label to the left, unless there is no stand and the level is an L
					// bracket or console.
					case DbGcKnotInstallType.WALL:
						// стена
						_centerX = WallPos + StandWidth;
						_floorY = PictureHeight / 2 - (_knotStandLength / 2);
						if (_options.DrawInstallType)
						{
							_drawContext.FillRectangle(darkLinesBrush, 0, _floorY - 5, WallPos, _knotStandLength + 5);
							_drawContext.DrawLine(PenBlack3, WallPos, _floorY - 5, WallPos, _floorY + _knotStandLength + 5);
						}

						// чтобы не рисовать размер: стандартная стойка, не уголок и не полосовой кроншейн
						if (_knot.StandType != DbGcKnotStandType.NO ||
							_knot.LevelType != DbGcKnotLevelType.L_BRACKET
							&& _knot.LevelType != DbGcKnotLevelType.CONSOLE)
						{
							left = true;
							startBackPointY = PictureWidth - 20;
						}

						break;
					// Ground: _floorY puts the stand's base on the ground line at PictureHeight −
					// GroundPos; a 550 high picture with a 400 stand gives _floorY = 120.
					case DbGcKnotInstallType.GROUND:
						_floorY = PictureHeight - GroundPos - _knotStandLength;
						_centerX = PictureWidth / 2;
						if (isStartInstallPositionAsStandart)
						{
							_centerX -= LevelWidth / 2;
						}

						if (_options.DrawInstallType)
						{
							// земля
							_drawContext.FillRectangle(darkLinesBrush, 0, _floorY + _knotStandLength, PictureWidth, GroundPos);
							// торец земли
							_drawContext.DrawLine(PenBlack3, 0, _floorY + _knotStandLength, PictureWidth, _floorY + _knotStandLength);
						}

						startBackPointY = 10;

						break;
				}
			}

			//Рисуем отступ
			DrawFloorHeight(_knotStandLength);

			if (!(_knot.StandType == DbGcKnotStandType.NO && (_knot.LevelType == DbGcKnotLevelType.CONSOLE ||
				_knot.LevelType == DbGcKnotLevelType.L_BRACKET)))
			{
				//Рисуем размер стойки
				DrawStandHeight(_knotStandLength, startBackPointY, _floorY, left);
			}
		}

		private void DrawError()
		{
			DrawEmpty(_drawContext);
		}

		/// <summary>
		/// Public and static so callers can show the same placeholder without an instance: a 400 by
		/// 400 canvas with a border and both diagonals. Does nothing for a null context.
		/// </summary>
		public static void DrawEmpty(IDrawContext drawContext)
		{
			if (drawContext == null)
			{
				return;
			}

			int width = 400;
			int height = 400;
			drawContext.InitNew(width, height);
			drawContext.DrawRectangle(DrawPens.Black, 0, 0, width - 1, height - 1);
			drawContext.DrawLine(DrawPens.Black, 0, 0, width - 1, height - 1);
			drawContext.DrawLine(DrawPens.Black, 0, height - 1, width - 1, 0);
		}

		/// <summary>
		/// Maps the combination to a drawing variant, UNKNOWN when not listed; it reads _knot too,
		/// so _knot must be set. Studs only on ceilings; supports only on the ground, one-sided,
		/// with profile or crossbar; a ground post with crossbar draws as a support; consoles on
		/// posts or profiles exclude TWO; without a stand, consoles need a wall, C brackets a
		/// ceiling, L brackets a wall and no second side; a perforated strap needs a ceiling, one
		/// side and no level.
		/// </summary>
		private StandAndLevelType GetStandAndLevelType(DbGcKnotStandType standType, DbGcKnotLevelType levelType,
										  DbGcKnotInstallType installType)
		{
			switch (standType)
			{
				case DbGcKnotStandType.STUD:
					if (installType == DbGcKnotInstallType.CEIL)
					{
						if (_knot.KnotType == ScsGcStandType.TWO_SIDE && _knot.StructureType == DbGcKnotStandStructureType.TWO)
						{
							return StandAndLevelType.UNKNOWN;
						}
						else
						{
							switch (levelType)
							{
								case DbGcKnotLevelType.PROFILE:
									if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
									{
										return StandAndLevelType.STUD_PROFILE;
									}
									else
									{
										return StandAndLevelType.UNKNOWN;
									}
								case DbGcKnotLevelType.CROSSBAR:
									if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
									{
										return StandAndLevelType.STUD_CROSSBAR;
									}
									else
									{
										return StandAndLevelType.UNKNOWN;
									}
								case DbGcKnotLevelType.NO:
									return StandAndLevelType.STUD;

							}
						}
					}

					break;
				case DbGcKnotStandType.SUPPORT:
					if (installType == DbGcKnotInstallType.GROUND)
					{
						if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
						{
							switch (levelType)
							{
								case DbGcKnotLevelType.PROFILE:
									return StandAndLevelType.SUPPORT_PROFILE;
								case DbGcKnotLevelType.CROSSBAR:
									return StandAndLevelType.SUPPORT_CROSSBAR;
							}
						}
					}
					break;
				case DbGcKnotStandType.PROFILE:
					switch (levelType)
					{
						case DbGcKnotLevelType.CONSOLE:
							if (_knot.StructureType != DbGcKnotStandStructureType.TWO)
							{
								return StandAndLevelType.PROFILE_CONSOLE;
							}
							break;
						case DbGcKnotLevelType.PROFILE:
							return StandAndLevelType.PROFILE_PROFILE;
					}

					break;
				case DbGcKnotStandType.POST:

					if (installType == DbGcKnotInstallType.GROUND)
					{
						if (levelType == DbGcKnotLevelType.CROSSBAR)
						{
							return StandAndLevelType.SUPPORT_CROSSBAR;
						}
					}

					switch (levelType)
					{
						case DbGcKnotLevelType.CONSOLE:
							if (_knot.StructureType != DbGcKnotStandStructureType.TWO)
							{
								return StandAndLevelType.POST_CONSOLE;
							}

							break;
						case DbGcKnotLevelType.PROFILE:
							return StandAndLevelType.POST_PROFILE;
					}

					break;
				case DbGcKnotStandType.NO:
					switch (levelType)
					{
						case DbGcKnotLevelType.CONSOLE:
							if (installType == DbGcKnotInstallType.WALL)
							{
								if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
								{
									return StandAndLevelType.CONSOLE;
								}
							}

							break;
						case DbGcKnotLevelType.C_BRACKET:
							if (installType == DbGcKnotInstallType.CEIL)
							{
								return StandAndLevelType.C_BRACKET;
							}
							return StandAndLevelType.UNKNOWN;
						case DbGcKnotLevelType.L_BRACKET:
							if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
							{
								if (installType == DbGcKnotInstallType.WALL)
								{
									return StandAndLevelType.L_BRACKET;
								}
								return StandAndLevelType.UNKNOWN;
							}

							break;
						case DbGcKnotLevelType.CRAMP:
							if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
							{
								return StandAndLevelType.CRAMP;
							}

							break;
						case DbGcKnotLevelType.NO:
							return StandAndLevelType.NONE;
					}

					break;
				case DbGcKnotStandType.PERFOTAPE:
					if (_knot.KnotType != ScsGcStandType.TWO_SIDE && levelType == DbGcKnotLevelType.NO && installType == DbGcKnotInstallType.CEIL)
					{
						return StandAndLevelType.PERFOTAPE;
					}
					break;
			}

			return StandAndLevelType.UNKNOWN;
		}

		/// <summary>
		/// Records a PLAIN_BOTTOM dimension with both ends mapped through the context's current
		/// transform, so they are in output-image space after mirroring or rotation; length is
		/// negative for left-hand shelves.
		/// </summary>
		private Dimension CreatePlainWidthDimension(double startX, double startY, double length, string str, double value)
		{
			PointF[] points =
			{
				new PointF((float)startX, (float)startY),
				new PointF((float)(startX + length), (float)startY)
			};
			_drawContext.Transform.TransformPoints(points);

			return new Dimension
			{
				DimensionType = DimensionType.PLAIN_BOTTOM,
				FirstPoint = new Point3d(points[0].X, points[0].Y, 0),
				SecondPoint = new Point3d(points[1].X, points[1].Y, 0),
				StrValue = str,
				Value = value
			};
		}

		/// <summary>
		/// FillVericalDimensionLevels passes points that are already transformed, so nothing is
		/// mapped here.
		/// </summary>
		private Dimension CreateVericalLevelsDimension(double value, Point3d pnt1, Point3d pnt2)
		{
			return new Dimension
			{
				DimensionType = DimensionType.VERICAL_LEVELS,
				FirstPoint = pnt1,
				SecondPoint = pnt2,
				StrValue = DoubleParser.ToString(value, null),
				Value = value
			};
		}

		/// <summary>
		/// Stand dimension from (centerX, floorY) down by the stand length, mapped through the
		/// current transform; it carries only the label text, and Value is not assigned.
		/// </summary>
		private Dimension CreateStandDimension(double knotStandLength, double centerX, double floorY, string value)
		{
			PointF[] points =
			{
				new PointF((float)centerX, (float)floorY),
				new PointF((float)centerX, (float)(floorY + knotStandLength))
			};
			_drawContext.Transform.TransformPoints(points);

			return new Dimension
			{
				StrValue = value,
				DimensionType = DimensionType.STAND,
				FirstPoint = new Point3d(points[0].X, points[0].Y, 0),
				SecondPoint = new Point3d(points[1].X, points[1].Y, 0),
			};
		}

		private Dimension CreateLevelHeightDimension(double value, string heightStr, double x, double y)
		{
			return CreateLevelHeightDimension(value, heightStr, x, y, false);
		}

		/// <summary>
		/// One transformed anchor point; the flag separates elevation marks at the stand top and
		/// base from shelf level marks, both of which FillVericalDimensionLevels pairs up.
		/// </summary>
		private Dimension CreateLevelHeightDimension(double value, string heightStr, double x, double y, bool isElevationDimensions)
		{
			PointF[] points = { new PointF((float)x, (float)y) };
			_drawContext.Transform.TransformPoints(points);

			return new Dimension
			{
				StrValue = heightStr,
				FirstPoint = new Point3d(points[0].X, points[0].Y, 0),
				DimensionType = isElevationDimensions ? DimensionType.VERICAL_ELEVATION : DimensionType.PLAIN_LEVEL,
				Value = value,
			};
		}
	}
}
