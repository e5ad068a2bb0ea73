using Prisarix.CAE.Project.Ifc;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Platform.Localization;

namespace Prisarix.IfcTools;

/// <summary>
/// Определяет имена (Name, Description, ObjectType) для IFC-объекта.
/// </summary>
internal static class IfcObjectNamingResolver {

	private const string Undefined = "Not defined";

	/// <summary>
	/// Имя IFC-объекта: IfcName → Marking → TitleName.
	/// </summary>
	public static string ResolveName(
		IAcadObject acadObject,
		ILabeledObject? labeled,
		IIfcObjectDataProvider? dataProvider) {
		// An empty Marking falls through like a null one; the IfcName from the provider is used
		// even if empty.
		return dataProvider?.IfcName
			?? labeled?.Marking.NullIfEmpty()
			?? acadObject.TitleName
			?? Undefined;
	}

	/// <summary>
	/// Описание IFC-объекта: IfcDescription → Comment → TitleName.
	/// </summary>
	public static string ResolveDescription(
		IAcadObject acadObject,
		ILabeledObject? labeled,
		IIfcObjectDataProvider? dataProvider) {
		// The same fallback order as for the name, with an empty Comment treated as missing.
		return dataProvider?.IfcDescription
			?? labeled?.Comment.NullIfEmpty()
			?? acadObject.TitleName
			?? Undefined;
	}

	/// <summary>
	/// Тип объекта IFC: IfcObjectType → CustomTypeDefinition → UGO description.
	/// </summary>
	public static string? ResolveObjectType(
		IAcadObject acadObject,
		IIfcObjectDataProvider? dataProvider,
		UgoTypeAttribute? ugoType) {
		if (dataProvider?.IfcObjectType is not null)
			return dataProvider.IfcObjectType;

		// Only a non-null custom definition counts; otherwise it falls through to the UGO type.
		if (acadObject is ICustomModelObjectTypeDefinition { CustomTypeDefinition: not null } custom)
			return custom.CustomTypeDefinition;

		// A null localization result also falls back to Undefined, so the result is never null.
		return (ugoType is not null ? LocalizationManager.Localize(ugoType.Text) : Undefined) ?? Undefined;
	}
}

/// <summary>
/// Extension methods для работы со строками в контексте IFC.
/// </summary>
internal static class StringExtensions {

	/// <summary>
	/// Возвращает <see langword="null"/> если строка пустая или null.
	/// Иначе — исходную строку.
	/// </summary>
	public static string? NullIfEmpty(this string? value) =>
		string.IsNullOrEmpty(value) ? null : value;

}
