/*
 * Holds one row of the penetration table. PenetrationRecordAttribute marks the class as the table
 * schema, and each PenetrationRecordFieldAttribute ties a property to the localization key shown
 * as its column text. Every value is a string already formatted by PenetrationReportUpdateCommand,
 * which sets all of them in one object initializer; Remark and Description are the only properties
 * with setters, the rest are init-only.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report.Penetration.Attributes;
using Prisarix.Graphic;

namespace Prisarix.CAE.Report.Penetration;

[Penetration.Attributes.PenetrationRecord(Text = CaeProjectLocalizationDictionary.СпецификацияОтверстий)]
public sealed class PenetrationTableRecord
{
	/// <summary>
	/// The penetration mark alone, joined with the opening mark as "P1 - 3", or "-" when the
	/// penetration mark is blank.
	/// </summary>
	[PenetrationRecordField(Text = PlatformLocalizationDictionary.Маркировка)]
	public string? Mark { get; init; }

	/// <summary>
	/// From and To joined by "; ", or "-" when both are empty.
	/// </summary>
	[PenetrationRecordField(Text = PlatformLocalizationDictionary.ЭтажАбонента)]
	public string? FloorAndRoomNumbers { get; init; }

	/// <summary>
	/// Diameter followed by Ø for circular openings, width x height for the rest.
	/// </summary>
	[PenetrationRecordField(Text = PlatformLocalizationDictionary.Размеры)]
	public string? OpeningSize { get; init; }

	/// <summary>
	/// Length for circular openings, depth for all other forms, with up to two decimals.
	/// </summary>
	[PenetrationRecordField(Text = PrisarixGraphicLocalizationDictionary.Длина)]
	public string Length { get; init; }
	
	/// <summary>
	/// Height and width hold values only for rectangular openings, diameter only for circular ones;
	/// the other columns hold "-".
	/// </summary>
	[PenetrationRecordField(Text = PrisarixGraphicLocalizationDictionary.Высота)]
	public string Height { get; init; }
	
	[PenetrationRecordField(Text = PrisarixGraphicLocalizationDictionary.Ширина)]
	public string Width { get; init; }
	
	[PenetrationRecordField(Text = PrisarixGraphicLocalizationDictionary.Диаметр)]
	public string Diameter { get; init; }
	
	/// <summary>
	/// Bottom floor height for non-horizontal kits, mounting height plus element Z for horizontal
	/// ones, or "-" when no floor is found.
	/// </summary>
	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ВысотаУстановки)]
	public string? InstallHeight { get; init; }
	/// <summary>
	/// Mounting height plus Z minus half of the length, diameter or height, depending on
	/// orientation and form.
	/// </summary>
	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза)]
	public string BottomLevel { get; init; }

	/// <summary>
	/// Origin and Destination copy the kit's From and To as they are.
	/// </summary>
	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.Откуда)]
	public string? Origin { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.Куда)]
	public string? Destination { get; init; }
	
	[PenetrationRecordField(Text = PlatformLocalizationDictionary.Назначение)]
	public string? Usage { get; init; }

	[PenetrationRecordField(Text = PlatformLocalizationDictionary.ПределОгнестойкости)]
	public string? FireResistanceLimit { get; init; }

	[PenetrationRecordField(Text = PlatformLocalizationDictionary.Примечание)]
	public string? Remark { get; set; }

	[PenetrationRecordField(Text = PlatformLocalizationDictionary.Описание)]
	public string? Description { get; set; }

	/// <summary>
	/// Height marks come in pairs: the M property is copied from the kit, the Mm property is a
	/// number printed with the invariant culture.
	/// </summary>
	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЭтажа__М)]
	public string? HeightNoteInM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЭтажа__Мм)]
	public string HeightNoteInMm { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЗдания__М)]
	public string? AbsHeightNoteInM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЗдания__Мм)]
	public string AbsHeightNoteInMm { get; init; }

	/// <summary>
	/// Like OpeningSize but with length or depth as a third part, e.g. 300x200x250.
	/// </summary>
	[PenetrationRecordField(Text = PlatformLocalizationDictionary.РазмерыДляЗаказа)]
	public string? Dimensions { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_ОтносительноЭтажа_М)]
	public string? BottomLevelM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_ОтносительноЭтажа_Мм)]
	public string BottomLevelMm { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_ОтносительноЗдания__М)]
	public string? AbsBottomLevelM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_ОтносительноЗдания__Мм)]
	public string AbsBottomLevelMm { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_ОтносительноЭтажа_М)]
	public string? CenterHeightInM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_ОтносительноЭтажа_Мм)]
	public string CenterHeightInMm { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_ОтносительноЗдания__М)]
	public string? AbsCenterHeightInM { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_ОтносительноЗдания__Мм)]
	public string AbsCenterHeightInMm { get; init; }

	/// <summary>
	/// Building index and floor number come from the kit's FromContour, or "-" when it is neither a
	/// room nor a floor contour.
	/// </summary>
	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.НомерЗдания)]
	public string BuildingIndex { get; init; }

	[PenetrationRecordField(Text = CaeProjectLocalizationDictionary.НомерЭтажа)]
	public string RoomFloor { get; init; }
}
