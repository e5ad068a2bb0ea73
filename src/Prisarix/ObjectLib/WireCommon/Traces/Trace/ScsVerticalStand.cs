/*
 * Models a vertical stand in a cabling network. It extends AcadVerticalStand and hands cable
 * bookkeeping to a VerticalWireSegmentsContainer and grooming to a WireGroomer, both built in the
 * constructor around this stand. Create sets the stand's end heights from the first connected
 * trace or the room contour, depending on StandType. Screen graphics and building-model objects
 * come from one helper that walks child ScsVerticalStructSegment objects carrying an IScsCanal.
 * Several room, slave, specification and id members return fixed values and ignore assignments.
 */
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.Caches;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
	/// <summary>
	/// Объект 'Вертикальная стойка'
	/// </summary>
	[VerticalStructureNamesCache]
	[OldNoteType("ScsTraceUp")]
	[OldNoteType("ScsTraceUpDown")]
	[OldNoteType("ScsTraceDown")]
	[SpecTableRoot]
	[NoteTable(Text = WireCommonLocalizationDictionary.VerticalStand)]
	[UgoType(2100, Text = WireCommonLocalizationDictionary.VerticalStand, Version = Version)]
	public sealed class ScsVerticalStand : 
		AcadVerticalStand, 
		IScsCanalTraceItem,
		IScsVerticalWireTraceSegment, 
		IPropertyGridImageProvider,
		IWcPostObject,
		INotRotatableDuringInsert,
		IRoomSlave,
		IDbSpecificationObject,
		IDbIdProvider
	{
		/// <summary>
		/// Built once over this stand; GroomingItem, DoGrooming, GetGroomingCableGroups and
		/// CableVolumeAttachment all delegate to it.
		/// </summary>
		private readonly WireGroomer _groomer;
		/// <summary>
		/// Every value assigned to PostName is added here.
		/// </summary>
		private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;

		public const int Version = 12;

		/// <summary>
		/// Prefers the user-given PostName; when it is null or empty, falls back to the display
		/// string of StandType.
		/// </summary>
		public override string TitleName
		{
			get
			{
				if (!string.IsNullOrEmpty(PostName))
					return PostName;

				return EnumManager.GetStringValue(StandType);;
			}
		}

		public ScsVerticalStand(IAcadNet net)
			: this(net, CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>(), CwPlatform.ResolveNotNull<IAcadNetService>())
		{ }
		
		public double SpecCount { get; set; } = 1;

		/// <summary>
		/// A null names cache throws before any field is set. The container and groomer are created
		/// last, after the cache and title are already in place.
		/// </summary>
		public ScsVerticalStand(IAcadNet net, IVerticalStructureNamesCache verticalStructureNamesCache, IAcadNetService netService)
			: base(net, netService)
		{
			Guard.ThrowIf.Argument.IsNull(verticalStructureNamesCache);

			_verticalStructureNamesCache = verticalStructureNamesCache;

			TitleName = WireCommonLocalizationDictionary.VerticalStand.GetLocalizedString();

			IsSlave = true;

			WireSegmentContainer = new VerticalWireSegmentsContainer(this);
			_groomer = new WireGroomer(this);
		}

		public override Type VerticalStructSegmentType => typeof (ScsVerticalStructSegment);
		public override Type VerticalStructCuttingSegmentType => typeof(VerticalStructCuttingSegment);

		/// <summary>
		/// Heights are in millimetres. A Bottom stand returns right after base.Create and keeps the
		/// heights the base gave it. Full takes its up end from the first connected ScsTrace, else
		/// from a building-model contour's room floor height, else 0. Every other type takes the
		/// contour's FloorHeightMm or 0, and Top also puts its low end at the first trace's height
		/// or 0. Example: a Top stand whose first trace is at 800 in a room with floor height 3000
		/// gets low end 800 and up end 3000.
		/// </summary>
		public override void Create()
		{
			base.Create();

			// Null when the first connected trace is missing or is not an ScsTrace.
			ScsTrace firstTrace = GetFirstConnectedTrace() as ScsTrace;

			if (StandType == VerticalStandType.Bottom)
				return;

			IScsFloorContour roomContour = this.GetContour<IScsFloorContour>();

			switch (StandType)
			{
				case VerticalStandType.Full:
					UpEndHeightMm = firstTrace != null
						? firstTrace.Height
						: (roomContour as IBuildingModelFloorContour)?.RoomFloorHeight ?? 0;
					break;
				
				default:
					UpEndHeightMm = roomContour?.FloorHeightMm ?? 0;
					break;
			}
			
			if(StandType == VerticalStandType.Top)
				LowEndHeightMm = firstTrace?.Height ?? 0;
		}

		/// <summary>
		/// Builds the tooltip as follows: stand type and name, canal text when TraceCanal is an
		/// ScsCanal, the cable summary if it is not empty, one line per fitting title, then the
		/// down and up heights formatted by DoubleParser.
		/// </summary>
		protected override string GetTooltipString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("{0} {1} ", EnumManager.GetStringValue(StandType), PostName);

			builder.AppendLine();
			if (TraceCanal is ScsCanal scsCanal)
			{
				builder.AppendFormat(WireCommonLocalizationDictionary.SharedCanal.GetLocalizedString(), scsCanal.GetCanalTooltip());
			}

			string cableTooltip = WireSegmentContainer.CableTooltip;
			if (!string.IsNullOrEmpty(cableTooltip))
			{
				builder.AppendLine();
				builder.Append(cableTooltip);
			}
			foreach (AcadDbData acadDbData in FittingsInTrace)
			{
				builder.AppendLine();
				builder.Append(acadDbData.TitleName);
			}

			builder.AppendLine();
			builder.AppendFormat(WireCommonLocalizationDictionary.StandDownHeight.GetLocalizedString(), DoubleParser.ToString(DownHeight));
			builder.AppendLine();
			builder.AppendFormat(WireCommonLocalizationDictionary.StandUpHeight.GetLocalizedString(), DoubleParser.ToString(UpHeight));

			return builder.ToString();
		}

		public override bool Show2DUgo => false;

		public double MountingHeight => DownHeight;

		/// <summary>
		/// Order matters: floor heights are set first, then the 3D centre is placed at
		/// MountingHeight (which is DownHeight), then the structure is rebuilt.
		/// </summary>
		protected override void OnRecalcView()
		{
			SetFloorHeights(this);
			SetCenter3DHeight(MountingHeight);
			UpdateStructure();
		}

		/// <summary>
		/// Taken from the first child ScsCanal's database entry; null when there is no canal or it
		/// has no Db.
		/// </summary>
		IImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				ScsCanal canal = GetChild<ScsCanal>();
				return canal?.Db?.GetBitmapOnLevel();
			}
		}

		public event EventHandler PropertyGridImageChanged;

		private void InvokePropertyGridImageChanged()
		{
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Child AcadDbData objects selected by the IFittingDataObject type; the tooltip lists each
		/// one on its own line.
		/// </summary>
		private IEnumerable<AcadDbData> FittingsInTrace => GetChildren<AcadDbData>(typeof(IFittingDataObject));

		/// <summary>
		/// Bottom and any unlisted stand type share the down icon.
		/// </summary>
		public override Enum Image
		{
			get
			{
				switch (StandType)
				{
					case VerticalStandType.Full:
						return Images.VerticalPost;
					case VerticalStandType.Top:
						return Images.VerticalPostUp;
					case VerticalStandType.Bottom:
						return Images.VerticalPostDown;
					default:
						return Images.VerticalPostDown;
				}
			}
		}

		#region IRoomSlave
		public string Category => null;

		/// <summary>
		/// Always -1; assigned values are dropped.
		/// </summary>
		public int RoomIndex
		{
			get => -1;
			set { }
		}
		#endregion

		#region ISlaveObject
		public string SlaveName => TitleName;
		public string SlaveDbName => TitleName;
		public object SlaveOwner => this;
		#endregion ISlaveObject
		public override CwColor TextColor => CwColors.Black;

		/// <summary>
		/// Returns a new empty list on each call, so the stand adds no child rows to reports.
		/// </summary>
		List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
		{
			return new List<IDbSpecificationObject>();
		}
		/// <summary>
		/// Always true; the setter does nothing.
		/// </summary>
		public bool IsSpec
		{
			get => true;
			set { }
		}

		/// <summary>
		/// Always -1; the setter does nothing.
		/// </summary>
		int IDbIdProvider.DbId
		{
			get { return -1; }
			set { }
		}

		#region Параметры

		[Reflection.PropertyOrder(101)]
		[UgoProperty]
		[Reflection.Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Logic)]
		[TypeConverter(typeof(CAE.Desing.VerticalStructureNamesConverter))]
		public override string PostName
		{
			get => _postName;
			// Each assignment, including a repeat or an empty string, goes into the names cache.
			// The change notification uses "Text", not "PostName".
			set
			{
				_postName = value;
				_verticalStructureNamesCache.Add(value);
				NotifyPropertyChanged("Text");
			}
		}
		private string _postName = string.Empty;

		[NoteField(Text = WireCommonLocalizationDictionary.ScsWireSegments)]
		public VerticalWireSegmentsContainer WireSegmentContainer { get; }

		/// <summary>
		/// This and the next three lists are the container's own lists, exposed as view parameters.
		/// </summary>
		[UgoProperty(PrpType = PropertyType.ViewParam, ItemType = typeof(ScsCustomUserCable))]
		public List<ScsCustomUserCable> UserCables => WireSegmentContainer.UserCables;
		
		[UgoProperty(PrpType = PropertyType.ViewParam, ItemType = typeof(ScsCanalVolume))]
		public List<ScsCanalVolume> CanalVolumes => WireSegmentContainer.CanalVolumes;
		
		[UgoProperty(PrpType = PropertyType.ViewParam, ItemType = typeof(ScsCanalSpace))]
		public List<ScsCanalSpace> CanalSpaces => WireSegmentContainer.CanalSpaces;
		
		[UgoProperty(PrpType = PropertyType.ViewParam, ItemType = typeof(ScsSegmentCable))]
		public List<ScsSegmentCable> RouteCables => WireSegmentContainer.RouteCables;

		public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType) => WireSegmentContainer.Reset(appType, conType);
		public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType) => WireSegmentContainer.Clear(appType, conType);
		/// <summary>
		/// Only raises GroomingUpdated; it does not run grooming again.
		/// </summary>
		public void UpdateGrooming() => OnGroomingUpdated();
		public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
		{
			return WireSegmentContainer.GetAllSegmentCables(index, toSingleCables);
		}

		public bool Clear() => WireSegmentContainer.Clear();

		public ScsSegmentCable AppendCable(CableSettings cableSettings) =>
			WireSegmentContainer.AppendCable(cableSettings);

		public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
		}

		/// <summary>
		/// A found cable gets this stand's AcId as its SegId before it is returned; a null result
		/// is passed through unchanged.
		/// </summary>
		public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			ScsCustomUserCable userCable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
			if (userCable != null)
				userCable.SegId = AcId;
			return userCable;
		}

		public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId) => 
			WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);

		public GroomingItem GroomingItem => _groomer.GroomingItem;
		/// <summary>
		/// DoGrooming and GetGroomingCableGroups both use GroomingParameters.Default.
		/// </summary>
		public GroomingItem DoGrooming() => _groomer.DoGrooming(GroomingParameters.Default);
		public List<GroomingCableGroup> GetGroomingCableGroups() => _groomer.GetGroomingCableGroups(GroomingParameters.Default);

		[UgoProperty]
		public ScsCableVolumeAttachment CableVolumeAttachment
		{
			get => _groomer.CableVolumeAttachment;
			set => _groomer.CableVolumeAttachment = value;
		}

		public IScsCanal Canal => WireSegmentContainer.Canal;

		/// <summary>
		/// Returns a new empty list when the container has no canal.
		/// </summary>
		[SpecField(Text = WireCommonLocalizationDictionary.GroupSegments)]
		public List<ElGroupSegment> GroupSegments
		{
			get
			{
				if (Canal == null)
					return new List<ElGroupSegment>();

				return Canal.GetChildren<ElGroupSegment>();
			}
		}

		public event EventHandler GroomingUpdated;

		public override VerticalStructJointBehaviour VerticalStructJointRequired => VerticalStructJointBehaviour.Mandatory;

		public IScsWireTraceSegment WireTraceSegment => this;
		private void OnGroomingUpdated() => GroomingUpdated?.Invoke(this, EventArgs.Empty);

		#endregion

		/// <summary>
		/// Screen graphics are shifted in Z to the stand's base; building-model objects are
		/// generated unshifted.
		/// </summary>
		protected override List<IViewPart> GetSubObjectGraphics() => GetSegmentsGraphic(GetVerticalTraceViewParts, true);

		public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context) => 
			GetSegmentsGraphic(GetBuildingModelObjects, false);

		/// <summary>
		/// Walks every descendant ScsVerticalStructSegment and skips any whose Canal is not an
		/// IScsCanal. Horizontal trace pipes are fetched lazily, once, and only if at least one
		/// segment qualifies. When needShiftZ is set, zShift = DownHeight − segment.HeightDown.
		/// Example: DownHeight 0 and HeightDown 1500 give a zShift of −1500. The results of all
		/// creator calls are concatenated in segment order.
		/// </summary>
		private List<T> GetSegmentsGraphic<T>(Func<ICanalObject, SegmentParameters, List<T>> graphicCreator, bool needShiftZ)
		{
			List<T> list = new List<T>();

			List<AcadLevelPipe> horizontalTracePipes = null;
			foreach (ScsVerticalStructSegment structSegment in this.GetChildrenRecursively<ScsVerticalStructSegment>())
			{
				IScsCanal canal = structSegment.Canal as IScsCanal;
				if(canal == null)
					continue;
				
				double zShift = needShiftZ ? DownHeight - structSegment.HeightDown : 0;
				if (horizontalTracePipes == null)
					horizontalTracePipes = GetHorizontalTracePipes();

				List<T> objs = graphicCreator(canal, CreateSegmentParameters(structSegment, zShift, horizontalTracePipes));
				list.AddRange(objs);
			}

			return list;
		}
	}
}
