/*
 * Maps tool names to localized titles and to the kind of each tool. Titles is a fixed table, built
 * once from pairs of a tool name and a localization entry. Of looks a name up in that table and
 * returns the localized text, falling back to the name itself when the name is not listed. KindOf
 * never reads the table and takes the kind from ToolKinds alone. A name's presence in the table
 * therefore says nothing about what KindOf returns for it.
 */
using Prisarix.ASU.AiBridge.Localization;
using Prisarix.Platform.Localization;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Access;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Titles of the ASU tools, and the kind of each tool.
/// </summary>
public sealed class ToolLabels : IToolLabels, IToolTitles
{
	/// <summary>
	/// The titles of the tools by their names.
	/// </summary>
	private static readonly ConstantDictionary<string, AsuAiBridgeLocalizationDictionary> Titles = new[]
	{
		("get_project", AsuAiBridgeLocalizationDictionary.ПрочитатьПроект),
		("get_waiting", AsuAiBridgeLocalizationDictionary.ПрочитатьОжидающиеСигналы),
		("get_signals", AsuAiBridgeLocalizationDictionary.ПрочитатьСигналы),
		("find_catalog", AsuAiBridgeLocalizationDictionary.НайтиВКаталоге),
		("describe", AsuAiBridgeLocalizationDictionary.ПрочитатьЗаписьКаталога),
		("run_checks", AsuAiBridgeLocalizationDictionary.ПроверитьПроект),
		("add_element", AsuAiBridgeLocalizationDictionary.ДобавитьЭлемент),
		("add_complexes", AsuAiBridgeLocalizationDictionary.ДобавитьКомплексы),
		("create_complex", AsuAiBridgeLocalizationDictionary.СоздатьКомплексВБазе),
		("create_record", AsuAiBridgeLocalizationDictionary.СоздатьЗаписьВБазе),
		("add_device", AsuAiBridgeLocalizationDictionary.ДобавитьПриборы),
		("add_cabinet", AsuAiBridgeLocalizationDictionary.ДобавитьШкаф),
		("place_complex", AsuAiBridgeLocalizationDictionary.ПоставитьКонтроллерыКомплекса),
		("add_cabinet_device", AsuAiBridgeLocalizationDictionary.ПоставитьПриборВШкаф),
		("connect", AsuAiBridgeLocalizationDictionary.ПодключитьСигналы),
		("disconnect", AsuAiBridgeLocalizationDictionary.ОтключитьСигналы),
		("move_cabinet_device", AsuAiBridgeLocalizationDictionary.ПеренестиПриборШкафа),
		("move_cabinet", AsuAiBridgeLocalizationDictionary.ПеренестиШкаф),
		("set_module_port", AsuAiBridgeLocalizationDictionary.ПеревеситьМодуль),
		("replace_device", AsuAiBridgeLocalizationDictionary.ЗаменитьПрибор),
		("edit_device", AsuAiBridgeLocalizationDictionary.ИзменитьПрибор),
		("rename", AsuAiBridgeLocalizationDictionary.Переименовать),
		("delete", AsuAiBridgeLocalizationDictionary.Удалить),
		("get_links", AsuAiBridgeLocalizationDictionary.ПрочитатьСвязи),
		("link_devices", AsuAiBridgeLocalizationDictionary.СвязатьПриборы),
		("unlink_devices", AsuAiBridgeLocalizationDictionary.РазорватьСвязи),
		("get_location", AsuAiBridgeLocalizationDictionary.ПрочитатьРазмещение),
		("add_level", AsuAiBridgeLocalizationDictionary.ДобавитьУровень),
		("add_plan", AsuAiBridgeLocalizationDictionary.ДобавитьПлан),
		("add_room", AsuAiBridgeLocalizationDictionary.ДобавитьПомещение),
		("place", AsuAiBridgeLocalizationDictionary.РазместитьНаПлане),
		("unplace", AsuAiBridgeLocalizationDictionary.СнятьСПлана),
		("get_extra_equipment", AsuAiBridgeLocalizationDictionary.ПрочитатьДопОборудование),
		("add_extra_equipment", AsuAiBridgeLocalizationDictionary.ДобавитьДопОборудование),
		("remove_extra_equipment", AsuAiBridgeLocalizationDictionary.УбратьДопОборудование),
		("get_cables", AsuAiBridgeLocalizationDictionary.ПрочитатьКабели),
		("set_cable", AsuAiBridgeLocalizationDictionary.ВыбратьКабель),
		("update_model", AsuAiBridgeLocalizationDictionary.ОбновитьМодель),
		("draw_scheme", AsuAiBridgeLocalizationDictionary.ПостроитьСхему),
		("copy_element", AsuAiBridgeLocalizationDictionary.КопироватьЭлемент),
		("move_element", AsuAiBridgeLocalizationDictionary.ПеренестиВДругойЭлемент),
		("copy_level", AsuAiBridgeLocalizationDictionary.КопироватьУровень),
		("edit_location", AsuAiBridgeLocalizationDictionary.ИзменитьУровеньИлиПомещение),
		("edit_record", AsuAiBridgeLocalizationDictionary.ИзменитьЗаписьВБазе),
		("delete_record", AsuAiBridgeLocalizationDictionary.УдалитьЗаписьИзБазы),
	}.ToConstantDictionary(pair => pair.Item1, pair => pair.Item2);

	/// <summary>
	/// The kind of the tool, as the tool contract classifies it.
	/// </summary>
	public Prisarix.CAE.AiBridge.Contract.ToolKind KindOf(string tool)
	{
		// A null tool name is rejected here before any lookup.
		Guard.ThrowIf.Argument.IsNull(tool, "tool");

		// The kind comes from ToolKinds alone.
		return ToolKinds.Of(tool);
	}

	/// <summary>
	/// The localized title of the tool; a tool with no title comes back as its own name.
	/// </summary>
	public string Of(string tool)
	{
		// Null is refused up front, so only non-null names reach the table lookup and the
		// fallback.
		Guard.ThrowIf.Argument.IsNull(tool, "tool");
		// Given "get_project", the method returns the localized text of that entry, while an
		// unlisted name such as "foo" comes back unchanged as "foo". The localized text is fetched
		// on every call rather than stored, so this class keeps no title text of its own.
		return Titles.TryGetValue(tool, out var title) ? title.GetLocalizedString() : tool;
	}
}
