/*
 * Models one floor level in the building model. It is a main contour that holds the floor number,
 * the building index, heights in millimetres and fire-safety attributes for the property grid.
 * Setting RoomFloor refreshes the circle label and announces ContourName, which is rebuilt from
 * the floor number, absolute height and description on every read. The Floors string goes through
 * ParseFloorNumbers and keeps only the smallest number, while GetFloorNumber formats a list back
 * into text. Instances order by building index and then by floor, and the object acts as its own
 * IEvosBinding.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.Base
{
	[UgoType(6032, Text = CaeProjectLocalizationDictionary.Этажная_отметка, Version = 18, IsVisibleInUgoEditor = false)]
	[CategoryOrders(PlatformLocalizationDictionary.Общие, 1, CadToolwareLocalizationDictionary.Метки, 2, CadToolwareLocalizationDictionary.Геометрические_параметры, 3)]
	public sealed class TbFloorContour : AcadContour, ITbFloorContour, IBuildingModelFloorContour, IEvosBinding
	{
		/// <summary>
		/// Matches the Version given in the UgoType attribute above.
		/// </summary>
		public const int Version = 18;

		private string _floorDescription = string.Empty;
		[PropertyOrder(160)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Наличие_выхода_из_этажа__шт_, Category = CaeProjectLocalizationDictionary.Основные_факторы)]
		public bool FloorAboveGroundFlag { get; set; } = true;

		private string _buildingDescription = string.Empty;
		[PropertyOrder(102)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Способ_прокладки_коммуникаций, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingConstructionMethodValuesProvider))]
		public string BuildingConstructionMethod { get; set; } = string.Empty;

		[PropertyOrder(103)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Класс_конструкции_здания, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingFireProtectionValuesProvider))]
		public string BuildingFireProtectionClass { get; set; } = string.Empty;

		[PropertyOrder(104)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Функциональный_пожарной_опасности, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingSectionValuesProvider))]
		public string BuildingSection { get; set; } = string.Empty;

		/// <summary>
		/// Room height in millimetres, 3000 by default; Height returns it and FloorCeilingHeight
		/// subtracts it from FloorHeight.
		/// </summary>
		[PropertyOrder(150)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Высота_потолка__мм_, Category = CaeProjectLocalizationDictionary.Определяемые_параметры)]
		public double RoomFloorHeight { get; set; } = 3000;

		public TbFloorContour(IAcadNet net) : base(net) { }

		/// <summary>
		/// The contour is its own binding, so EvosFloorName and EvosLevelId are read and written on
		/// this object.
		/// </summary>
		public IEvosBinding EvosBinding => this;

		/// <summary>
		/// Этажи.
		/// </summary>
		[UgoProperty]
		public string Floors
		{
			get => RoomFloor.ToString();
			// Writes the backing field directly, so unlike the RoomFloor setter it neither updates
			// CircleText nor raises notifications; "5, 2" parses to [2, 5] and sets floor 2, and
			// text with no integers sets 0.
			set
			{
				int[] values = ParseFloorNumbers(value);
				_roomFloor = values.Length > 0 ? values[0] : 0;
			}
		}

		private int _roomFloor;
		[PropertyOrder(110)]
		[Property(Text = CaeProjectLocalizationDictionary.Этаж, Category = CaeProjectLocalizationDictionary.Определяемые_параметры, Description = PipingCommonLocalizationDictionary.НомерЭтажаВЗдании)]
		public int RoomFloor
		{
			get => _roomFloor;
			// CircleText shows the floor number, and ContourName is announced because it embeds
			// RoomFloor.
			set
			{
				_roomFloor = value;
				CircleText = value.ToString();
				NotifyPropertyChanged("ContourName");
				NotifyPropertyChanged("RoomFloor");
			}
		}

		private int _buildingIndex;
		[PropertyOrder(100)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Номер_корпуса, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingIndexValuesProvider))]
		public int BuildingIndex
		{
			get => _buildingIndex;
			set
			{
				// Negative indices are clamped, so -3 is stored as 0.
				_buildingIndex = value >= 0 ? value : 0;
				NotifyPropertyChanged(nameof(BuildingIndex));
			}
		}

		[PropertyOrder(115)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Описание, Category = CaeProjectLocalizationDictionary.Определяемые_параметры, Description = CaeProjectLocalizationDictionary.Описание_этажа)]
		public string FloorDescription
		{
			get => _floorDescription;
			set
			{
				_floorDescription = value;
				// Only ContourName is announced, because the description is appended to it.
				NotifyPropertyChanged("ContourName");
			}
		}
		[PropertyOrder(161)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Наличие_входа_в_этаж__шт, Category = CaeProjectLocalizationDictionary.Основные_факторы)]
		public bool FloorEntranceLevelFlag { get; set; }

		[PropertyOrder(162)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Обработка_спринклерным_отупления_или_ТАОУО, Category = CaeProjectLocalizationDictionary.Основные_факторы, TypeConverter = typeof(FloorSplinklerProtectionValuesProvider))]
		public string FloorSplinklerProtection { get; set; }

		[PropertyOrder(163)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Обработка_системой_АвтоматическогоПожаротушения, Category = CaeProjectLocalizationDictionary.Основные_факторы)]
		public bool FloorIsSplinklerAutoProtection { get; set; }
		[PropertyOrder(164)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Уровень_комфортности, Category = CaeProjectLocalizationDictionary.Основные_факторы, TypeConverter = typeof(FloorComfortLvlValuesProvider))]
		public string FloorComfortLvl { get; set; }

		[PropertyOrder(101)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Корпус, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingDescriptionValuesProvider))]
		public string BuildingDescription
		{
			get => _buildingDescription;
			set
			{
				_buildingDescription = value;
				NotifyPropertyChanged(nameof(BuildingDescription));
			}
		}

		[PropertyOrder(105)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Количество_секций_в_корпусе, Category = CaeProjectLocalizationDictionary.Параметры_проекта, TypeConverter = typeof(BuildingSectionNumberValuesProvider))]
		public string BuildingSectionsNumber { get; set; }

		/// <summary>
		/// Converts millimetres to metres, so 3300 becomes 3.3.
		/// </summary>
		public double FloorHeightInMeters => FloorHeight / 1000;

		/// <summary>
		/// Абсолютная высота пола.
		/// </summary>
		[PropertyOrder(120)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Абсолютная_высота__мм_, Category = CaeProjectLocalizationDictionary.Определяемые_параметры)]
		public double FloorAbsolutHeight
		{
			get => _floorAbsolutHeight;
			set
			{
				_floorAbsolutHeight = value;
				// ContourName embeds the formatted absolute height, so it is announced here.
				NotifyPropertyChanged("ContourName");
			}
		}
		private double _floorAbsolutHeight;
		/// <summary>
		/// Высота этажа в здании.
		/// </summary>
		[PropertyOrder(130)]
		[UgoProperty]
		[Property(Text = CaeProjectLocalizationDictionary.Высота_этажа__мм_, Category = CaeProjectLocalizationDictionary.Определяемые_параметры)]
		public double FloorHeight { get; set; }
		/// <summary>
		/// With the default room height, a FloorHeight of 3300 gives 3300 - 3000 = 300.
		/// </summary>
		public double FloorCeilingHeight => FloorHeight - RoomFloorHeight;

		[UgoProperty(DefValue = true)]
		[PropertyOrder(155)]
		[Property(Text = CaeProjectLocalizationDictionary.Автоматически_определять_высоту, Category = CaeProjectLocalizationDictionary.Определяемые_параметры)]
		public bool IsAutoSetStandHeight { get; set; }

		/// <summary>
		/// Возвращает стоку с номером этажей.
		/// </summary>
		public static string GetFloorNumber(int[] floorNumbers)
		{
			// The guard rejects null, and an empty array gives an empty string. The ", " separator
			// can be read back by ParseFloorNumbers.
			Guard.ThrowIf.Argument.IsNull(floorNumbers, nameof(floorNumbers));
			int length = floorNumbers.Length;
			return length > 0 ? string.Join(", ", floorNumbers) : string.Empty;
		}

		public static int[] ParseFloorNumbers(string value)
		{
			// Null or empty input yields an empty array instead of an exception.
			if (string.IsNullOrEmpty(value))
				return Array.Empty<int>();
			// Comma, semicolon and space all split tokens, and empty entries from repeated
			// separators are dropped.
			var items = value.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int size = items.Length;
			var values = new int[size];
			int j = 0;
			for (int i = 0; i < items.Length; i++)
			{
				// Parsed values are packed at the front through j, and each unparseable token
				// lowers size. Only the first size slots hold data, and the slots after them stay
				// zero.
				if (int.TryParse(items[i], out var item))
				{
					values[j] = item;
					j++;
				}
				else
					size--;
			}
			// Only the filled prefix is sorted, so the trailing zeros do not mix in.
			Array.Sort(values, 0, size);
			int length = size;
			// Removes duplicates in place: j2 marks the last kept value, each repeat lowers size,
			// and new values move down to j2. For "3, 1;x 3", the array [3, 1, 3, 0] with size 3
			// sorts to [1, 3, 3, 0], and the repeated 3 lowers size to 2.
			for (int i = 1, j2 = 0; i < length; i++)
			{
				if (values[j2] == values[i])
				{
					size--;
					continue;
				}
				j2++;
				if (i == j2)
					continue;
				values[j2] = values[i];
			}
			// If nothing was dropped, the working array is returned as is; otherwise the first
			// size values are copied, giving [1, 3] in the example.
			if (size == values.Length)
				return values;
			var arrays = new int[size];
			if (size > 0)
				Array.Copy(values, arrays, size);
			return arrays;
		}

		public override bool MainContour => true;

		public override string ToString() => LocalizationManager.Localize(PlatformLocalizationDictionary.ЭтажнаяОтметка);

		public override int CompareTo(object obj)
		{
			// Returns 1 for any object that is not a floor contour. Floor contours compare by
			// building index first and fall back to RoomFloor on a tie.
			if (obj is not TbFloorContour other) return 1;
			var result = BuildingIndex.CompareTo(other.BuildingIndex);
			return result != 0 ? result : RoomFloor.CompareTo(other.RoomFloor);
		}

		protected override string GetTooltipString() => string.Format(PipingCommonLocalizationDictionary.Этаж__0_.GetLocalizedString(), RoomFloor);

		/// <summary>
		/// Built on every read, with no backing field; the description gets a leading space only
		/// when it is not empty.
		/// </summary>
		public string ContourName => string.Format(CaeProjectLocalizationDictionary.Этаж_ЭО__0______высота_1_3.GetLocalizedString(), RoomFloor, HeightFormatUtils.GetFormatedAbsolutHeight(FloorAbsolutHeight), string.IsNullOrEmpty(FloorDescription) ? string.Empty : " " + FloorDescription);
		public string Number => RoomFloor.ToString();
		public string Description => FloorDescription;

		/// <summary>
		/// Reports the room height, not FloorHeight.
		/// </summary>
		public double Height => RoomFloorHeight;
		public IEnumerable<Enum> TreeImages => new List<Enum> { Images.Полигон_перекрытия };
		/// <summary>
		/// Together with EvosLevelId, this is the data exposed through EvosBinding.
		/// </summary>
		[UgoProperty] public string EvosFloorName { get; set; }

		/// <summary>The id of the model level the floor is bound to.</summary>
		[UgoProperty] public string EvosLevelId { get; set; }

	}
}
