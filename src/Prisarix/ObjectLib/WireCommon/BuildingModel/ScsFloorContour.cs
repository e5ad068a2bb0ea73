/*
 * Models one floor of a building as a drawing contour that holds its building explication, floor
 * characteristics and vertical position. Setters for building index and description also register
 * the value in shared caches, and several setters raise change notifications for the names derived
 * from them. Floor height and room floor height are linked so that the gap between them survives a
 * change to the floor height. Floors sort by building and then by floor number, and the room
 * contours inside a floor are handed out as a sorted collection.
 */
using Prisarix.Utils.Collections;
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using System;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.BuildingModel
{
	[UgoType(2047, Text = CaeProjectLocalizationDictionary.RoomFloor, Version = Version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
	[CategoryOrders(CaeProjectLocalizationDictionary.BuildingExplication, 1, CaeProjectLocalizationDictionary.VerticalZonePosition, 2, CadToolwareLocalizationDictionary.Floor, 3, CadToolwareLocalizationDictionary.RoomFloor, 4)]
	public sealed class ScsFloorContour : AcadContour, IBuildingModelFloorContour, ILocalCoordinateSystemContour, IScsFloorContour, IEvosBinding
	{
		#region Вспомогательные типы

		/// <summary>
		/// Hides the base constant; the UgoType attribute above reads this value.
		/// </summary>
		public new const int Version = 16;

		#endregion

		#region Создание

		public ScsFloorContour(IAcadNet net) : base(net)
		{
		}

		#endregion

		#region Реализация IEvosBinding

		/// <summary>
		/// The contour is its own binding, so the Evos properties at the end of the class serve as
		/// the binding data.
		/// </summary>
		public IEvosBinding EvosBinding => this;

		#endregion

		#region Свойства

		public override bool MainContour => true;

		/// <summary>
		/// Produces two lines of tooltip text, the floor number and then the building index, each
		/// filled into a localized template and each ending in a newline.
		/// </summary>
		protected override string GetTooltipString()
		{
			var contourString = new System.Text.StringBuilder();
			contourString.AppendFormat(CaeProjectLocalizationDictionary.FloorIndexFormat.GetLocalizedString(), RoomFloor);
			contourString.AppendLine();
			contourString.AppendFormat(CaeProjectLocalizationDictionary.BuildingIndexFormat.GetLocalizedString(), BuildingIndex);
			contourString.AppendLine();
			return contourString.ToString();
		}

		[PropertyOrder(100)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.BuildingIndex, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingIndexValuesProvider))]
		public int BuildingIndex
		{
			get { return _buildingIndex; }
			set
			{
				// Negative indices are clamped to 0 before the cache sees them, e.g. setting -3
				// stores and registers 0; the object-changed event and the notification follow.
				_buildingIndex = (value >= 0) ? value : 0;
				CwPlatform.ResolveNotNull<IBuildingIdsCache>().Add(_buildingIndex);
				OnObjectChanged();
				NotifyPropertyChanged(nameof(BuildingIndex));
			}
		}
		/// <summary>
		/// Defaults to building 1; a field initializer bypasses the setter, so this default is
		/// never added to the cache.
		/// </summary>
		private int _buildingIndex = 1;

		[PropertyOrder(101)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.BuildingDescription, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingDescriptionValuesProvider))]
		[CanBeNull]
		public string BuildingDescription
		{
			get { return _buildingDescription; }
			set
			{
				// Every assigned value, including null or empty, is passed to the description
				// cache; unlike BuildingIndex, no object-changed event is raised.
				_buildingDescription = value;
				CwPlatform.ResolveNotNull<IBuildingDescriptionsCache>().Add(_buildingDescription);
				NotifyPropertyChanged(nameof(BuildingDescription));
			}
		}
		private string _buildingDescription = string.Empty;

		[PropertyOrder(102)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.BuildingConstructionMethod, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingConstructionMethodValuesProvider))]
		[CanBeNull]
		public string BuildingConstructionMethod { get; set; } = string.Empty;

		[PropertyOrder(103)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.BuildingFireProtection, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingFireProtectionValuesProvider))]
		[CanBeNull]
		public string BuildingFireProtectionClass { get; set; } = string.Empty;

		[PropertyOrder(104)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.BuildingSection, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingSectionValuesProvider))]
		[CanBeNull]
		public string BuildingSection { get; set; } = string.Empty;

		[PropertyOrder(105)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.ComplexSection, Category = CaeProjectLocalizationDictionary.BuildingExplication, TypeConverter = typeof(BuildingSectionNumberValuesProvider))]
		[CanBeNull]
		public string BuildingSectionsNumber { get; set; }

		[PropertyOrder(200)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Floor, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		public int RoomFloor
		{
			get { return _roomFloor; }
			set
			{
				// Changing the floor number also updates the circle text and raises notifications
				// for both names built from it.
				_roomFloor = value;
				CircleText = value.ToString();
				OnObjectChanged();
				NotifyPropertyChanged(nameof(RoomFloor));
				NotifyPropertyChanged(nameof(FloorDisplayName));
				NotifyPropertyChanged(nameof(ContourName));
			}
		}
		private int _roomFloor;
		/// <summary>
		/// Example: floor 3 with description Basement shows as "3. Basement"; a null, empty or
		/// whitespace description shows just "3".
		/// </summary>
		public string FloorDisplayName => !string.IsNullOrWhiteSpace(FloorDescription) ? RoomFloor.ToString() + ". " + FloorDescription : RoomFloor.ToString();

		[PropertyOrder(201)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.FloorDescription, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		[CanBeNull]
		public string FloorDescription
		{
			get { return _floorDescription; }
			set
			{
				// Only the derived names are notified; no object-changed event is raised here.
				_floorDescription = value;
				NotifyPropertyChanged(nameof(FloorDisplayName));
				NotifyPropertyChanged(nameof(ContourName));
			}
		}
		private string _floorDescription = string.Empty;

		[PropertyOrder(202)]
		[UgoProperty(DefValue = true)]
		[Property(Text = CaeProjectLocalizationDictionary.FloorAboveGround, Category = CaeProjectLocalizationDictionary.FloorCharacteristics)]
		public bool FloorAboveGroundFlag { get; set; } = true;

		[PropertyOrder(203)]
		[UgoProperty(DefValue = false)]
		[Property(Text = CaeProjectLocalizationDictionary.FloorEntranceLevel, Category = CaeProjectLocalizationDictionary.FloorCharacteristics)]
		public bool FloorEntranceLevelFlag { get; set; }

		[PropertyOrder(204)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.SprinklerProtection, Category = CaeProjectLocalizationDictionary.FloorCharacteristics, TypeConverter = typeof(FloorSplinklerProtectionValuesProvider))]
		[CanBeNull]
		public string FloorSplinklerProtection { get; set; }

		[PropertyOrder(205)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.AutomaticFireSuppressionSystem, Category = CaeProjectLocalizationDictionary.FloorCharacteristics)]
		public bool FloorIsSplinklerAutoProtection { get; set; }

		[PropertyOrder(206)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.ComfortClassification, Category = CaeProjectLocalizationDictionary.FloorCharacteristics, TypeConverter = typeof(FloorComfortLvlValuesProvider))]
		[CanBeNull]
		public string FloorComfortLvl { get; set; }

		[UgoProperty(DefValue = true)]
		[PropertyOrder(300)]
		[Property(Text = CaeProjectLocalizationDictionary.IsAutoSetStandHeight, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		public bool IsAutoSetStandHeight { get; private set; } = true;
		/// <summary>
		/// Maps the building model's floor height onto the millimetre value.
		/// </summary>
		double IBuildingModelFloorContour.FloorHeight
		{
			get { return FloorHeightMm; }
			set { FloorHeightMm = value; }
		}
		/// <summary>
		/// Height left between room floor level and floor height; with the defaults, 3300 - 3000 =
		/// 300 mm.
		/// </summary>
		public double FloorCeilingHeight => FloorHeightMm - RoomFloorHeight;

		[PropertyOrder(202)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.FloorAbsolutHeight, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		public double FloorAbsolutHeight
		{
			get { return _floorAbsolutHeight; }
			set
			{
				// Only ContourName is notified, because it is the one name that shows the
				// formatted absolute height.
				_floorAbsolutHeight = value;
				NotifyPropertyChanged(nameof(ContourName));
			}
		}
		private double _floorAbsolutHeight;

		[Obsolete]
		[UgoProperty]
		public double FloorHeight
		{
			// Metre view over FloorHeightMm: reading divides by 1000 and writing multiplies, so
			// 3.3 becomes 3300 mm.
			get { return FloorHeightMm / 1000; }
			set { FloorHeightMm = value * 1000; }
		}

		[PropertyOrder(203)]
		[Property(Text = CaeProjectLocalizationDictionary.FloorHeightMeasuredInMillimetrs, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		public double FloorHeightMm
		{
			get { return _floorHeight; }
			set
			{
				// The gap must be read before _floorHeight changes. With 3300 and 3000 the gap is
				// 300, so setting 3600 moves RoomFloorHeight to 3300. If the new value is below
				// the gap, the room floor height is clamped to 0 and the gap shrinks.
				var ceilingHeight = FloorHeightMm - RoomFloorHeight;
				RoomFloorHeight = value - ceilingHeight;
				_floorHeight = value;
			}
		}
		private double _floorHeight = 3300;

		[PropertyOrder(204)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.RoomFloorHeightMeasuredInMillimetrs, Category = CaeProjectLocalizationDictionary.VerticalZonePosition)]
		public double RoomFloorHeight
		{
			get { return _roomFloorHeight; }
			set
			{
				// Zero or negative values are stored as 0.
				if (value > 0)
				{
					_roomFloorHeight = value;
				}
				else
				{
					_roomFloorHeight = 0;
				}
			}
		}
		private double _roomFloorHeight = 3000;

		[Property(Visible = false)]
		public ApplicationTypeEnum AppType => ApplicationInformation.ApplicationType;

		#endregion

		/// <summary>
		/// Builds a new sorted collection on each read, keeping only RoomContour items from the
		/// IAreaContour view of the area objects; changes to the returned collection do not alter
		/// the contour's own items.
		/// </summary>
		public ObservableCollection<object> AreaObjects
		{
			get
			{
				var roomList = new SortedObservableCoollection<object>(ContourComparer.Comparison);
				foreach (var area in ((IAreaContour) this).AreaObjects)
				{
					if (area is RoomContour)
					{
						roomList.Add(area);
					}
				}
				return roomList;
			}
		}

		public override int CompareTo(object obj)
		{
			// Anything that is not a floor contour, including null, makes this one compare as
			// greater (1). Floors order by building index, then floor number, so building 1 floor
			// 5 comes before building 2 floor 1.
			if (!(obj is ScsFloorContour floor))
			{
				return 1;
			}

			var compareResult = BuildingIndex.CompareTo(floor.BuildingIndex);
			return compareResult != 0 ? compareResult : RoomFloor.CompareTo(floor.RoomFloor);
		}

		/// <summary>
		/// Fills a localized template with the floor number, the formatted absolute height and a
		/// description prefixed with a space, or nothing when the description is empty.
		/// </summary>
		public string ContourName => string.Format(CaeProjectLocalizationDictionary.FloorTipToGridView.GetLocalizedString(), RoomFloor, HeightFormatUtils.GetFormatedAbsolutHeight(FloorAbsolutHeight), string.IsNullOrEmpty(FloorDescription) ? string.Empty : " " + FloorDescription);
		public string Number => RoomFloor.ToString();
		public string Description => FloorDescription;
		/// <summary>
		/// Height here means the room floor height, not FloorHeightMm.
		/// </summary>
		public double Height => RoomFloorHeight;

		/// <summary>
		/// A new single-item list holding the floor image is built each time this is read.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Enum> TreeImages => new System.Collections.Generic.List<Enum>() { Images.Floor };

		[UgoProperty]
		public string EvosFloorName { get; set; }
		[UgoProperty]
		public string EvosLevelId { get; set; }
	}
}
