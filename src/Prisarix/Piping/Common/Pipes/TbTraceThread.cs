/*
 * Represents one pipe thread inside a tube trace and derives its display, insulation and model
 * data from a pipe record id, a water system id and its insulation settings. The insulation
 * members depend on each other: when the pipe record reports built-in insulation, InsulationId
 * reads -1, writes to it are ignored, and the thickness comes from the pipe record. GetTubeView
 * builds a circular cross-section view part whose radius is the pipe radius plus the insulation
 * thickness. GenerateModelObjects turns each non-empty geometry segment into tube models, cutting
 * a segment that has a gap into thin virtual gap pieces and one full-radius middle piece.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Pipes
{
	/// <summary>
	/// Класс описывает нитку тепломагистрали.
	/// Храниться в трасе тепломагистрали.
	/// </summary>
	/// <remarks>
	/// <b>Version 9</b> - смена типа прокладки изоляции DbInsolation на InsulationId.
	/// <para>
	/// <b>Version 8</b> - Убраны общие поля для всех ниток траса, для это добавлено поле ThreadId и
	/// ссылки ниток на свой трас.
	/// </para>
	/// </remarks>
	[UgoType(6517,
		Text = PipingDBLocalizationDictionary.НиткаТрубопровода,
		Version = TbTraceThread.Version,
		IsVisibleInUgoEditor = false)]
	[CategoryOrders(PlatformLocalizationDictionary.Свойства, 1,
					PipingDBLocalizationDictionary.Труба, 2,
					CadToolwareLocalizationDictionary.Перемещение, 3)]
	[EvosProductInstance(typeof(LinearProductInstancePublisher))]
	public sealed class TbTraceThread : TraceThread, ITbTraceThread
	{
		/// <summary>
		/// Passed to the UgoType attribute as this class's stored version.
		/// </summary>
		public const int Version = 9;

		public TbTraceThread(IAcadNet net)
			: base(net)
		{
			// -1 means no pipe record is chosen; GetRadius falls back to a default radius when no
			// record is found.
			DbId = -1;
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbPipe.EmptyObjRef;
		}

		/// <summary>
		/// Null when the referenced object is not a DbPipe, which the insulation and diameter
		/// members treat as having no pipe data.
		/// </summary>
		public new DbPipe? Db => DbRef as DbPipe;

		public Type DbIdType => typeof(DbPipe);

		[UgoProperty]
		[PropertyOrder(101)]
		[Property(Text = PlatformLocalizationDictionary.Свойства,
			Category = PlatformLocalizationDictionary.Свойства,
			HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<TraveDbIdSelector>))]
		public int DbId { get; set; }

		protected override int GetDbId()
		{
			return DbId;
		}

		/// <summary>
		/// Throws when the parent trace is not a TbTrace; the model-generation code uses it for
		/// slope notes and AutoSelect.
		/// </summary>
		private TbTrace TubeTrace => ParentTrace as TbTrace ?? throw new NullReferenceException();

		#region System

		[UgoProperty]
		public int SystemId { get; set; }

		[PropertyOrder(102)]
		[Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода,
			Category = PlatformLocalizationDictionary.Свойства)]
		[TypeConverter(typeof(SystemValuesProvider))]
		public string SystemPrp
		{
			get
			{
				IWsSystemBaseSettings? system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId);
				// An unknown system id shows as an empty string instead of failing.
				return system == null ? string.Empty : system.Name;
			}
			set
			{
				// The name is resolved to an id first, then the parent trace renumbers its
				// threads, and TextColor is notified because the color comes from the system.
				SystemId = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemIdByName(value);
				(ParentObject as TbTrace)?.SetThreadIds();
				NotifyPropertyChanged(nameof(TextColor));
				TreeTextChanged();
			}
		}

		public IWsSystemBaseSettings System => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId);

		#endregion

		#region Изоляция

		[UgoProperty]
		[PropertyOrder(201)]
		[Property(Text = PipingCommonLocalizationDictionary.ПривязкаКБД_Изоляция_,
			Category = PipingDBLocalizationDictionary.Труба,
			Description = PipingCommonLocalizationDictionary.НомерЗаписиВТаблице_ИзоляционныйМатериал_ИзБазыДанныхПроекта_,
			EditorType = typeof(DbIdEditorT<Insulation>),
			HasResetMenuItem = true)]
		[TypeConverter(typeof(DbIdConverter<Insulation>))]
		public int InsulationId
		{
			get
			{
				// Built-in pipe insulation hides any separate insulation record, so reads return
				// -1 and InsulationPresence reports StructureInsulated.
				if (Db?.HasInsulation ?? false)
					return -1;

				return _insulationId;
			}
			set
			{
				if (Db?.HasInsulation ?? false)
					return;

				_insulationId = value;
			}
		}

		private int _insulationId;

		[UgoProperty]
		[PropertyOrder(202)]
		[Property(Text = PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм,
			Category = PipingDBLocalizationDictionary.Труба,
			Description = PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм)]
		public double InsulationThickness
		{
			get
			{
				// Thickness is taken in priority order: the pipe record's own insulation, then the
				// insulation record if it defines a thickness, then the locally stored value.
				if (InsulationPresence == PipeInsulation.StructureInsulated)
				{
					Guard.ThrowIf.Invariant.Failed(Db != null, nameof(Db) + " is not null");
					return Db?.InsulationThickness ?? 0;
				}

				InsulationRef? insulation = InsulationRef;
				if (insulation != null && insulation.IsInsulationThickness)
					return insulation.Db.InsulationThickness;

				return _insulationThickness;
			}
			set
			{
				// Negative values and any write while the pipe carries built-in insulation are
				// dropped without notice.
				if (value < 0 || InsulationPresence == PipeInsulation.StructureInsulated)
					return;

				_insulationThickness = value;
			}
		}

		private double _insulationThickness;

		public PipeInsulation InsulationPresence
		{
			get
			{
				// Built-in insulation is checked first; otherwise any InsulationId of 0 or above
				// counts as insulated.
				if (Db?.HasInsulation ?? false)
					return PipeInsulation.StructureInsulated;
				if (InsulationId >= 0)
					return PipeInsulation.Insulated;
				return PipeInsulation.None;
			}
			set
			{
				// Only clearing is supported: setting None on an insulated thread resets the id to
				// -1, and every other assignment is ignored.
				if (value == PipeInsulation.None && InsulationPresence == PipeInsulation.Insulated)
					InsulationId = -1;
			}
		}

		private InsulationRef? _insulation;

		private InsulationRef? InsulationRef
		{
			get
			{
				if (InsulationPresence == PipeInsulation.None || InsulationPresence == PipeInsulation.StructureInsulated)
					return null;

				// The reference is created once with the pipe outer diameter of the first read and
				// then reused; only its DbId is refreshed on each read.
				_insulation ??= new InsulationRef(Db?.OutDiameter ?? 0);
				_insulation.DbId = InsulationId;
				return _insulation;
			}
		}

		public InsulationRef? InsulationSpecRef
		{
			get
			{
				InsulationRef? insulation = InsulationRef;
				if (insulation == null)
					return null;

				// SpecCount is filled with the computed insulation volume before the reference is
				// returned.
				insulation.SpecCount = CalcInsulation();
				return _insulation;
			}
		}

		public double CalcInsulation()
		{
			// Volume of the insulation shell around the pipe, from the outer diameter, insulation
			// thickness and thread length.
			return Insulation.GetCylinderVolume(Db.OutDiameter, InsulationThickness, Length);
		}

		#endregion

		public override string TitleName
		{
			get
			{
				// Missing system or pipe data shows as the "not set" text and zero diameters
				// instead of failing.
				return
					$"{PipingDBLocalizationDictionary.Труба0.GetLocalizedString()}: {System?.ShortSystemName ?? PipingCommonLocalizationDictionary.НеЗадана0.GetLocalizedString()} " +
					$"(H = {GetHeightString()} мм, D = {Db?.OutDiameter ?? 0} мм, d = {Db?.Diameter ?? 0} мм)";
			}
		}

		/// <summary>
		/// Uses the system's layer color and falls back to the base color when the system id is
		/// unknown.
		/// </summary>
		public override CwColor TextColor => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId)?.LayerColor ?? base.TextColor;

		#region Тертиальные свойства

		[PropertyOrder(302)]
		[Property(Text = PipingDBLocalizationDictionary.Диаметры,
			Category = PlatformLocalizationDictionary.Свойства,
			ReadOnly = true,
			Application = new[] { ApplicationTypeEnum.Toolware })]
		public WSPipeKind PipeKind
		{
			get
			{
				// Without a pipe record the service defaults are reported.
				if (Db != null)
					return Db.WsPipeKind;

				return WsPipeKindService.DefaultWsPipeKind;
			}
		}

		[PropertyOrder(303)]
		[Property(Text = PipingDBLocalizationDictionary.Диаметры_,
			Category = PlatformLocalizationDictionary.Свойства,
			ReadOnly = true,
			Application = new[] { ApplicationTypeEnum.Toolware })]
		public SewerPipeKind SewerPipeKind
		{
			get
			{
				if (Db != null)
					return Db.SewerPipeKind;

				return WsPipeKindService.DefaultSewerPipeKind;
			}
		}

		#endregion

		public string? ToolTip =>
			string.Format(PipingCommonLocalizationDictionary.Система__0__Высота__1_МмТруба__2_.GetLocalizedString(),
				System != null ? System.ShortSystemName : string.Empty,
				GetHeightString(),
				Db == null ? PipingCommonLocalizationDictionary.НеЗадана.GetLocalizedString() : Db.ToString());

		public string? LayerName => CwPlatform.ResolveNotNull<IWaterTubeConfigurationLayerService>().GetLayerFor(this);

		public bool Equals(ITbTraceThread? other)
		{
			if (other == null)
				return false;
			// Two threads are equal when system, pipe record, insulation record and thickness
			// (within 1e-05) match; geometry is not compared.
			return SystemId == other.SystemId &&
				   DbId == other.DbId &&
				   InsulationId == other.InsulationId &&
				   InsulationThickness.EqualsWithEpsilon(other.InsulationThickness, 1e-05);
		}

		public override string ToString()
		{
			return TitleName;
		}

		public void CopyFromSettings(IConfiguratedTraceThreadsProperties tubeConfigurated)
		{
			IWaterTubeConfiguration configuration = tubeConfigurated.Configuration;
			// Without a configuration, or with system id 0, only the default system is applied and
			// the other fields keep their current values.
			if (configuration == null || configuration.SystemId == 0)
			{
				SystemId = CwPlatform.ResolveNotNull<IWaterSystemService>().GetDefaultSystemId();
				return;
			}

			// Insulation values are written after DbId; their setters ignore them if the pipe
			// record reports built-in insulation.
			DbId = configuration.DbId;
			SystemId = configuration.SystemId;
			InsulationId = configuration.InsulationDbId;
			InsulationThickness = configuration.InsulationThickness;
		}

		public IReadOnlyList<IViewPart> GetViewParts()
		{
			var part = GetTubeView();
			return new List<IViewPart> { part };
		}

		public SectionTraceViewPart GetTubeView()
		{
			// Left orientation keeps the shift's X; any other orientation mirrors it, and a
			// missing parent counts as Left.
			Orientation orientation = ParentTrace?.Orientation ?? Orientation.Left;
			// Example: outer diameter 57 and insulation 20 give a circle of radius 28.5 + 20 =
			// 48.5.
			SectionItem data = GetPipeSection(DbId, orientation == Orientation.Left ? ShiftPoint.X : -ShiftPoint.X, 0, InsulationThickness);
			SectionTraceViewPart tubeViewPart = SectionTraceViewPartCreator.CreateThreadTracePart(
				ThreadId,
				FirstPointHeight, LastPointHeight,
				data,
				string.Empty);
			// Gap segments are copied so the view shows the same breaks as the model.
			tubeViewPart.SegmentGaps.AddRange(GapSegments);

			if (System != null)
			{
				var layerService = CwPlatform.ResolveNotNull<IWaterTubeConfigurationLayerService>();
				tubeViewPart.LayerName = layerService.GetLayerFor(this);
			}

			return tubeViewPart;
		}

		private SectionItem GetPipeSection(int dbId, double shiftX, double shiftY, double insulationThickness)
		{
			return new CircleSectionItem(GetRadius(dbId) + insulationThickness, shiftX, shiftY);
		}

		/// <summary>
		/// Looks the pipe up in the net's database objects and returns half its outer diameter, so
		/// 108 gives 54; a missing record or zero diameter gives 12.5.
		/// </summary>
		private double GetRadius(int dbId)
		{
			// Radius не может равняться 0 т.к. он используется как знаменатель в деление!!! (ограничения в Preview)
			if (Net.DatabaseObjects.GetDataObject(typeof(DbPipe), dbId)?.Object is not DbPipe pipe ||
				pipe.OutDiameter.EqualsWithEpsilon(0, 1e-05))
				return 12.5;

			return pipe.OutDiameter / 2.0;
		}

		/// <summary>
		/// Each segment gets its own view creator with the level note, pipe data and slope notes of
		/// the parent trace; the radius comes from the project pipe database plus insulation.
		/// </summary>
		public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
		{
			var segments = GeomSegments;

			List<IBuildingModelObject> res = new List<IBuildingModelObject>();
			foreach (var segment in segments)
			{
				// Zero-length segments produce no model.
				if (segment.Length.EqualsWithEpsilon(0, 1e-05))
					continue;

				var tubeModelCreator = new HorizontalTubeModelDwgViewCreator();
				var floor = ParentTrace.GetContour<TbFloorContour>();
				if (floor != null)
					tubeModelCreator.NoteLevel = HeightFormatUtils.GetFormatedAbsolutHeight(FirstPointHeight + floor.FloorAbsolutHeight);
				tubeModelCreator.SetPipeData(PipeProjectDatabase.DbPipe.GetPipe(DbId));
				tubeModelCreator.NoteSlope = TubeTrace.NoteSlope;
				tubeModelCreator.NoteSlopeOrientation = TubeTrace.NoteSlopeOrientation;
				double radius = PipeProjectDatabase.DbPipe.GetRadius(DbId) + InsulationThickness;

				GenerateSegmentModelObjects(res, tubeModelCreator, radius, segment);
			}

			return res;
		}

		private void GenerateSegmentModelObjects(List<IBuildingModelObject> res,
			HorizontalTubeModelDwgViewCreator creator,
			double radius,
			Segment segment)
		{
			// isStart tells which end of the gap lies at this segment's start point, so the gap's
			// start and end sizes are swapped below.
			SectionTraceGap? gap = GetGapSegment(segment.StartPoint, segment.EndPoint, out bool isStart);
			if (gap == null)
			{
				TubeModel segmentWithGap2 = GenerateSegmentModelObjects(creator, radius, segment.StartPoint, segment.EndPoint, false);
				res.Add(segmentWithGap2);
				return;
			}

			Point3d segmentVector = segment.EndPoint - segment.StartPoint;
			double length = segmentVector.Length();

			// Example: length 1000, proportional start gap 100, end gap 50 and isStart true give
			// 50 at the start point and 100 at the end point.
			double startIntervalLength = isStart ? gap.GetProportionalEndGapSize(length) : gap.GetProportionalStartGapSize(length);
			double endIntervalLength = isStart ? gap.GetProportionalStartGapSize(length) : gap.GetProportionalEndGapSize(length);
			segmentVector = segmentVector.Normalize();
			Point3d p1 = segment.StartPoint;
			// Intervals of 1e-05 or less add no gap piece, leaving the full-radius part to start
			// at the segment start.
			if (startIntervalLength > 1e-05)
			{
				Point3d startGapEndPoint = p1 + segmentVector * startIntervalLength;
				// Gap pieces use a 0.1 radius and are marked virtual so they stand apart from the
				// real tube.
				TubeModel segmentWithGap = GenerateSegmentModelObjects(creator, 0.1, p1, startGapEndPoint, true);
				res.Add(segmentWithGap);
				p1 = startGapEndPoint;
			}

			Point3d p2 = segment.EndPoint;
			if (endIntervalLength > 1e-05)
			{
				Point3d endGapStartPoint = p2 - segmentVector * endIntervalLength;
				TubeModel endPart = GenerateSegmentModelObjects(creator, 0.1, endGapStartPoint, p2, true);
				res.Add(endPart);
				p2 = endGapStartPoint;
			}

			// The middle piece spans what remains after trimming both gap intervals, with the full
			// radius.
			TubeModel part = GenerateSegmentModelObjects(creator, radius, p1, p2, false);
			res.Add(part);
		}

		private TubeModel GenerateSegmentModelObjects(HorizontalTubeModelDwgViewCreator creator, double radius, Point3d startPoint, Point3d endPoint,
			bool virtualPart)
		{
			TubeModel tubeModelObject = new TubeModel(AcId, creator, DbId)
			{
				Virtual = virtualPart,
				IsGapSegment = virtualPart
			};
			TubeModel tubeModelObject2 = tubeModelObject;
			SectionTraceViewPart viewPart = new SectionTraceViewPart(true)
			{
				UseConnectorHeight = false,
				SectionItem = new CircleSectionItem(radius, 0.0, 0.0)
			};
			tubeModelObject2.AddPoint(startPoint);
			tubeModelObject2.AddPoint(endPoint);
			tubeModelObject2.ViewParts.Add(viewPart);
			IWsSystemBaseSettings tubeSystem = System;
			if (tubeSystem != null)
			{
				tubeModelObject2.SystemId = tubeSystem.Id;
				tubeModelObject2.Layer = tubeSystem.GetLayer();
			}

			tubeModelObject2.AutoSelect = TubeTrace.AutoSelect;
			// Insulation is flagged from a positive thickness, not from InsulationPresence.
			tubeModelObject2.HasInsulation = InsulationThickness > 0;
			tubeModelObject2.InsulationDbId = InsulationId;
			tubeModelObject2.PropertiesObject = new TbTraceThreadExProperties(this)
			{
				Length = Math.Round((startPoint - endPoint).Length() / 1000, 3)
			};
			return tubeModelObject2;
		}
	}
}
