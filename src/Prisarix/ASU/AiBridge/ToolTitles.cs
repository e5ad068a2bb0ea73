/*
 * Turns the tool names an assistant calls into titles shown to the user. The static table pairs
 * each name with a localization entry and is built once, when the class is first used, by
 * converting the tuple array with ToConstantDictionary. Of is the only reader: it checks the
 * argument, looks the name up in the table, and resolves the entry's text only when a match is
 * found. The table holds entries, not finished strings, so no localized text is produced until a
 * title is asked for.
 */
using Prisarix.ASU.AiBridge.Access;
using Prisarix.ASU.AiBridge.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Localized titles for tools.
/// </summary>
[Component]
public sealed class ToolTitles : IToolTitles
{
	/// <summary>
	/// Maps each tool name, as the assistant calls it, to the localization entry of its title.
	/// Entries are grouped: reading and checks, project edits, device links, placement on plans,
	/// extra equipment, then cables.
	/// </summary>
	private static readonly ConstantDictionary<string, AsuAiBridgeLocalizationDictionary> Titles = new[]
	{
		("get_project",  AsuAiBridgeLocalizationDictionary.ПрочитатьПроект),
		("get_waiting",  AsuAiBridgeLocalizationDictionary.ПрочитатьОжидающиеСигналы),
		("find_catalog", AsuAiBridgeLocalizationDictionary.НайтиВКаталоге),
		("describe",     AsuAiBridgeLocalizationDictionary.ПрочитатьЗаписьКаталога),
		("run_checks",   AsuAiBridgeLocalizationDictionary.ПроверитьПроект),

		("add_element",     AsuAiBridgeLocalizationDictionary.ДобавитьЭлемент),
		("add_complexes",   AsuAiBridgeLocalizationDictionary.ДобавитьКомплексы),
		("create_complex",  AsuAiBridgeLocalizationDictionary.СоздатьКомплексВБазе),
		("create_record",   AsuAiBridgeLocalizationDictionary.СоздатьЗаписьВБазе),
		("add_device",      AsuAiBridgeLocalizationDictionary.ДобавитьПриборы),
		("add_cabinet",     AsuAiBridgeLocalizationDictionary.ДобавитьШкаф),
		("place_complex",   AsuAiBridgeLocalizationDictionary.ПоставитьКонтроллерыКомплекса),
		("add_cabinet_device", AsuAiBridgeLocalizationDictionary.ПоставитьПриборВШкаф),
		("connect",            AsuAiBridgeLocalizationDictionary.ПодключитьСигналы),
		("disconnect",         AsuAiBridgeLocalizationDictionary.ОтключитьСигналы),
		("move_cabinet_device", AsuAiBridgeLocalizationDictionary.ПеренестиПриборШкафа),
		("move_cabinet",        AsuAiBridgeLocalizationDictionary.ПеренестиШкаф),
		("set_module_port",     AsuAiBridgeLocalizationDictionary.ПеревеситьМодуль),
		("replace_device",      AsuAiBridgeLocalizationDictionary.ЗаменитьПрибор),
		("edit_device",    AsuAiBridgeLocalizationDictionary.ИзменитьПрибор),
		("rename",         AsuAiBridgeLocalizationDictionary.Переименовать),
		("delete",         AsuAiBridgeLocalizationDictionary.Удалить),

		("get_links",     AsuAiBridgeLocalizationDictionary.ПрочитатьСвязи),
		("link_devices",  AsuAiBridgeLocalizationDictionary.СвязатьПриборы),
		("unlink_devices", AsuAiBridgeLocalizationDictionary.РазорватьСвязи),

		("get_location", AsuAiBridgeLocalizationDictionary.ПрочитатьРазмещение),
		("add_level",    AsuAiBridgeLocalizationDictionary.ДобавитьУровень),
		("add_plan",     AsuAiBridgeLocalizationDictionary.ДобавитьПлан),
		("add_room",     AsuAiBridgeLocalizationDictionary.ДобавитьПомещение),
		("place",        AsuAiBridgeLocalizationDictionary.РазместитьНаПлане),
		("unplace",      AsuAiBridgeLocalizationDictionary.СнятьСПлана),

		("get_extra_equipment",    AsuAiBridgeLocalizationDictionary.ПрочитатьДопОборудование),
		("add_extra_equipment",    AsuAiBridgeLocalizationDictionary.ДобавитьДопОборудование),
		("remove_extra_equipment", AsuAiBridgeLocalizationDictionary.УбратьДопОборудование),

		("get_cables", AsuAiBridgeLocalizationDictionary.ПрочитатьКабели),
		("set_cable",  AsuAiBridgeLocalizationDictionary.ВыбратьКабель),
	}.ToConstantDictionary(pair => pair.Item1, pair => pair.Item2);

	/// <summary>
	/// The localized title of the tool; a tool with no title comes back as its own name.
	/// </summary>
	public string Of(string tool)
	{
		// A null name stops here with an argument exception before it reaches the dictionary. This
		// means Of never returns null, because both of its results come from a non-null value: a
		// found entry or the name itself.
		Guard.ThrowIf.Argument.IsNull(tool, "tool");
		// The name must match a key exactly as written in the table. For example, "run_checks"
		// resolves its entry through GetLocalizedString on every call, while a name missing from
		// the table, such as "draw_line", comes back unchanged as "draw_line". That way an
		// unlisted tool still shows a readable label instead of failing.
		return Titles.TryGetValue(tool, out var title) ? title.GetLocalizedString() : tool;
	}
}
