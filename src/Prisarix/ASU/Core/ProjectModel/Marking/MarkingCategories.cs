using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Marking.Fields;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Категории полей маркировки
	/// </summary>
	public static class MarkingCategories
	{
		#region Маркировка объектов

		/// <summary>
		/// Шкаф
		/// </summary>
		public static MarkingCategory<NumberedFields> Cabinets { get; } = new
		(
			variant: nameof(Cabinets),
			title: AsuDbLocalizationDictionary.Cabinet,
			isStored: true,
			defaultMask: new object[] { WireCommonLocalizationDictionary.Code, AsuDbLocalizationDictionary.Number }
		);

		/// <summary>
		/// Ветвь системы
		/// </summary>
		public static MarkingCategory<NumberedFields> Nodes { get; } = new
		(
			variant: nameof(Nodes),
			title: AsuDbLocalizationDictionary.SystemBranch,
			isStored: true,
			defaultMask: new object[] { WireCommonLocalizationDictionary.Code, AsuDbLocalizationDictionary.Number }
		);

		/// <summary>
		/// Устройство
		/// </summary>
		public static MarkingCategory<NumberedFields> Devices { get; } = new
		(
			variant: nameof(Devices),
			title: AsuDbLocalizationDictionary.Device,
			isStored: true,
			defaultMask: new object[] { WireCommonLocalizationDictionary.Code, AsuDbLocalizationDictionary.Number }
		);

		/// <summary>
		/// Устройства
		/// </summary>
		public static MarkingCategory<NumberedFields> CabinetDevices { get; } = new
		(
			variant: nameof(CabinetDevices),
			title: AsuDbLocalizationDictionary.Devices,
			isStored: true,
			defaultMask: new object[] { WireCommonLocalizationDictionary.Code, AsuDbLocalizationDictionary.Number }
		);

		/// <summary>
		/// Буквенный код элемента проекта
		/// </summary>
		public static MarkingCategory<ElementCodeFields> ElementCodes { get; } = new
		(
			variant: nameof(ElementCodes),
			title: AsuDbLocalizationDictionary.ElementCode,
			isStored: false,
			defaultMask: new object[] { WireCommonLocalizationDictionary.Code, "_", AsuDbLocalizationDictionary.Number }
		);

		/// <summary>
		/// Порядковый номер элемента проекта
		/// </summary>
		public static MarkingCategory<ElementNumberFields> ElementNumbers { get; } = new
		(
			variant: nameof(ElementNumbers),
			title: AsuDbLocalizationDictionary.ItemNumber,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.Parent, ".", AsuDbLocalizationDictionary.Code }
		);

		/// <summary>
		/// Позиция устройства
		/// </summary>
		public static MarkingCategory<NodeDeviceFields> DeviceTags { get; } = new
		(
			variant: nameof(DeviceTags),
			title: AsuDbLocalizationDictionary.DevicePosition,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.Node, "-", AsuDbLocalizationDictionary.Position }
		);

		/// <summary>
		/// Отметка устройства
		/// </summary>
		public static MarkingCategory<SignalTagFields> SignalTags { get; } = new
		(
			variant: nameof(SignalTags),
			title: AsuDbLocalizationDictionary.DeviceTag,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.TagDevice, ".", AsuDbLocalizationDictionary.Connection }
		);

		/// <summary>
		/// Название размещения устройства
		/// </summary>
		public static MarkingCategory<NodeDeviceFields> NodeDevices { get; } = new
		(
			variant: nameof(NodeDevices),
			title: AsuDbLocalizationDictionary.DeviceName,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.Node, ".", AsuDbLocalizationDictionary.Position }
		);

		/// <summary>
		/// Маркировка устройства
		/// </summary>
		public static MarkingCategory<DeviceMarkingFields> DeviceMarkings { get; } = new
		(
			variant: nameof(DeviceMarkings),
			title: AsuDbLocalizationDictionary.DeviceMarking,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.MarkingCabinet, "-", AsuDbLocalizationDictionary.MarkingDevice }
		);

		/// <summary>
		/// Маркировка сигнала
		/// </summary>
		public static MarkingCategory<SignalMarkingFields> SignalMarkings { get; } = new
		(
			variant: nameof(SignalMarkings),
			title: AsuDbLocalizationDictionary.SignalMarking,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.SignalDevice, ":", AsuDbLocalizationDictionary.Port, ".", AsuDbLocalizationDictionary.Address }
		);

		/// <summary>
		/// Линия связи
		/// </summary>
		public static MarkingCategory<CableLineFields> CableLines { get; } = new
		(
			variant: nameof(CableLines),
			title: AsuDbLocalizationDictionary.CableLine,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.LineName }
		);

		/// <summary>
		/// Маркировка линии связи
		/// </summary>
		public static MarkingCategory<CableNumberFields> CableNumbers { get; } = new
		(
			variant: nameof(CableNumbers),
			title: AsuDbLocalizationDictionary.CableMarking,
			isStored: false,
			defaultMask: new object[] { AsuDbLocalizationDictionary.Line, ".", AsuDbLocalizationDictionary.Span }
		);

		#endregion

		// Свойства //

		/// <summary>
		/// Все категории полей маркировки
		/// </summary>
		public static ImmutableArray<MarkingCategory> All { get; } = ImmutableArray.Create<MarkingCategory>
		(
			Cabinets
		,	Nodes
		,	Devices
		,	CabinetDevices
		,	ElementCodes
		,	ElementNumbers
		,	DeviceTags
		,	SignalTags
		,	NodeDevices
		,	DeviceMarkings
		,	SignalMarkings
		,	CableLines
		,	CableNumbers
		);
	}
}
