/*
 * Builds the fixed catalog of project checks that the editor can switch on and off, and declares
 * how their on/off state is kept. The catalog holds three groups: four checks on connections to
 * controllers, two on equipment and four on signals. Each group gets a localized title and
 * description, then its checks in the order written here. Each check pairs a string id with a
 * localized title, a localized description and a member of ConnectionFaults, EquipmentFaults or
 * SignalFaults. The settings interface refers to checks only by that string id, so it is the link
 * between a stored on/off state and an entry of this catalog.
 */
using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Localization;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
///     All the checks of the project, ready to be switched on and off.
/// </summary>
public static class ProjectChecks
{
    /// <summary>
    /// Built once, when the class is first used, and returned as the same immutable array on every
    /// read. The order of the groups and of the checks within them is the order written below. The
    /// ten ids are distinct, so each one names exactly one check.
    /// </summary>
    public static ImmutableArray<ProjectCheckGroup> Groups { get; } = ImmutableArray.Create<ProjectCheckGroup>
    (
        new(AsuProjectEditorLocalizationDictionary.ПодключенияККонтроллерам,
            AsuProjectEditorLocalizationDictionary.ОписаниеПроверокПодключенийККонтроллерам,
            new ProjectCheck("UnconnectedSignals",
                AsuProjectEditorLocalizationDictionary.СигналыБезКонтроллера,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезКонтроллера,
                ConnectionFaults.UnconnectedSignals),
            new ProjectCheck("UnplacedSignals",
                AsuProjectEditorLocalizationDictionary.СигналыБезПорта,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезПорта,
                ConnectionFaults.UnplacedSignals),
            new ProjectCheck("LoopAddresses",
                AsuProjectEditorLocalizationDictionary.АдресаШлейфов,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиАдресовШлейфов,
                ConnectionFaults.LoopAddresses),
            new ProjectCheck("DetachedModules",
                AsuProjectEditorLocalizationDictionary.МодулиБезПортаКонтроллера,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиМодулейБезПортаКонтроллера,
                ConnectionFaults.DetachedModules)),
        new(AsuProjectEditorLocalizationDictionary.Оборудование,
            AsuProjectEditorLocalizationDictionary.ОписаниеПроверокОборудования,
            new ProjectCheck("LostEquipment",
                AsuProjectEditorLocalizationDictionary.ОборудованиеНеНайденоВБазе,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиОборудованияНеНайденоВБазе,
                EquipmentFaults.LostEquipment),
            new ProjectCheck("DevicesWithoutConnections",
                AsuProjectEditorLocalizationDictionary.ПриборыБезПодключений,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПриборовБезПодключений,
                EquipmentFaults.DevicesWithoutConnections)),
        new(AsuProjectEditorLocalizationDictionary.Сигналы,
            AsuProjectEditorLocalizationDictionary.ОписаниеПроверокСигналов,
            new ProjectCheck("RepeatedTags",
                AsuProjectEditorLocalizationDictionary.ПовторяющиесяТеги,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПовторяющихсяТегов,
                SignalFaults.RepeatedTags),
            new ProjectCheck("DevicesWithoutPosition",
                AsuProjectEditorLocalizationDictionary.ПриборыБезПозиции,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПриборовБезПозиции,
                SignalFaults.DevicesWithoutPosition),
            new ProjectCheck("SignalsWithoutName",
                AsuProjectEditorLocalizationDictionary.СигналыБезНаименования,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезНаименования,
                SignalFaults.SignalsWithoutName),
            new ProjectCheck("AnalogSignalsWithoutRange",
                AsuProjectEditorLocalizationDictionary.АналоговыеСигналыБезДиапазона,
                AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиАналоговыхСигналовБезДиапазона,
                SignalFaults.AnalogSignalsWithoutRange)));
}

/// <summary>
///     Which checks are switched on.
/// </summary>
public interface IProjectCheckSettings
{
    /// <summary>
    ///     Whether the check with the given id is switched on.
    /// </summary>
    bool IsOn(string checkId);

    /// <summary>
    /// Sets the state of the check whose id is given, the same string passed first to a
    /// ProjectCheck, such as "LoopAddresses"; true turns it on and false turns it off.
    /// </summary>
    void Switch(string checkId, bool on);
}
