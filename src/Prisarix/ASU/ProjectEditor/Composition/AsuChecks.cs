/*
 * Registers the ASU project checks once and exposes them in two forms: localized groups of check
 * descriptors for display, and a lookup from check id to the function that finds that check's
 * faults. The static field builds both together, so every displayed check has a finder under the
 * same id string. Groups returns the descriptor side. Over pairs the shared lookup with a project
 * and optional IO-table reconciliation data in an AsuFaultFinder. There are five groups:
 * connections, equipment, signals, location, and cables with cable networks.
 */
namespace Prisarix.ASU.ProjectEditor.Composition;

using System;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Checks;
using Localization;
using Shell.Checks;

/// <summary>
/// Доступные для АСУ проверки
/// </summary>
public static class AsuChecks
{
    /// <summary>
    /// Filled by Register during the class's static initialization, so the lookup dictionary is
    /// built once and shared by every fault finder that Over creates. The groups and the lookup
    /// come from the same run of Register, which keeps them consistent with each other.
    /// </summary>
    private static readonly (ImmutableArray<ProjectCheckGroup> groups, ConstantDictionary<string, Func<CheckedProject, ImmutableArray<ProjectFault>>> finds) Registered = Register();
    /// <summary>
    /// Все группы проверок в составе программы
    /// </summary>
    public static ImmutableArray<ProjectCheckGroup> Groups => Registered.groups;
    /// <summary>
    /// Осуществляет поиск ошибок в проекте
    /// </summary>
    /// <param name="project">Проект для поиска ошибок</param>
    /// <param name="reconciliation">Данные для сопоставления таблиц УВВ</param>
    public static IFaultFinder Over(CheckedProject project, IoTableReconciliation reconciliation = default)
    {
        // A null project is rejected here, before any fault finder is built.
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        // The finder receives the whole id-to-function lookup rather than a selection of checks.
        // When no reconciliation is given, the default value of IoTableReconciliation is passed on
        // unchanged.
        return new AsuFaultFinder(project, Registered.finds, reconciliation);
    }
    /// <summary>
    /// Produces the descriptor groups and the finder lookup in a single pass. Each call to the
    /// local Check function both records a finder and returns the descriptor with the same id.
    /// </summary>
    private static (ImmutableArray<ProjectCheckGroup> groups, ConstantDictionary<string, Func<CheckedProject, ImmutableArray<ProjectFault>>> finds) Register()
    {
        // The builder starts with capacity 0 and grows as each Check call adds an entry. It is
        // captured by the local Check function, which is why Check is declared inside this method.
        var finds = ConstantDictionary.CreateBuilder<string, Func<CheckedProject, ImmutableArray<ProjectFault>>>(0);

        // C# evaluates tuple elements from left to right. So the whole group array, and with it
        // every Check call that adds to the builder, is built before finds.MoveToConstant()
        // freezes the builder. If the two elements were swapped, the lookup would be frozen while
        // still empty.
        return (
            ImmutableArray.Create(
                //проверки, связанные с подключениями
                new ProjectCheckGroup(
                    AsuProjectEditorLocalizationDictionary.ПодключенияККонтроллерам,
                    AsuProjectEditorLocalizationDictionary.ОписаниеПроверокПодключенийККонтроллерам,
                    new[]
                    {
                            //неподключенные сигналы
                            Check("UnconnectedSignals",
                            AsuProjectEditorLocalizationDictionary.СигналыБезКонтроллера,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезКонтроллера,
                            ConnectionFaults.UnconnectedSignals),
                            //контроллеры, не размещенные в шкафах
                            Check("ControllersWithoutCabinet",
                            AsuProjectEditorLocalizationDictionary.КонтроллерыБезШкафа,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиКонтроллеровБезШкафа,
                            ConnectionFaults.ControllersWithoutCabinet),
                            //не размещенные сигналы
                            Check("UnplacedSignals",
                            AsuProjectEditorLocalizationDictionary.СигналыБезПорта,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезПорта,
                            ConnectionFaults.UnplacedSignals),
                            //проверка адресов шлейфов
                            Check("LoopAddresses",
                            AsuProjectEditorLocalizationDictionary.АдресаШлейфов,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиАдресовШлейфов,
                            ConnectionFaults.LoopAddresses),
                            //Модули не подключенные к порту контроллера
                            Check("DetachedModules",
                            AsuProjectEditorLocalizationDictionary.МодулиБезПортаКонтроллера,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиМодулейБезПортаКонтроллера,
                            ConnectionFaults.DetachedModules)
                    }),
                //проверки, связанные с оборудованием
                new ProjectCheckGroup(AsuProjectEditorLocalizationDictionary.Оборудование,
                    AsuProjectEditorLocalizationDictionary.ОписаниеПроверокОборудования,
                    new[]
                    {
                            //оборудование, не найденное в базе данных
                            Check("LostEquipment",
                            AsuProjectEditorLocalizationDictionary.ОборудованиеНеНайденоВБазе,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиОборудованияНеНайденоВБазе,
                            EquipmentFaults.LostEquipment),
                            //приборы, не подключенные к контроллерам
                            Check("DevicesWithoutConnections",
                            AsuProjectEditorLocalizationDictionary.ПриборыБезПодключений,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПриборовБезПодключений,
                            EquipmentFaults.DevicesWithoutConnections),
                            //габариты 3d моделей
                            Check("ModelsOfOtherSize",
                            AsuProjectEditorLocalizationDictionary.Габариты3DМоделей,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиГабаритов3DМоделей,
                            EquipmentFaults.ModelsOfOtherSize)
                    }),
                //проверки, связанные с сигналами
                new ProjectCheckGroup(AsuProjectEditorLocalizationDictionary.Сигналы,
                    AsuProjectEditorLocalizationDictionary.ОписаниеПроверокСигналов,
                    new[]
                    {
                            Check("RepeatedTags",
                            AsuProjectEditorLocalizationDictionary.ПовторяющиесяПрограммныеТеги,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПовторяющихсяТегов,
                            SignalFaults.RepeatedTags),
                            //приборы без позиции
                            Check("DevicesWithoutPosition",
                            AsuProjectEditorLocalizationDictionary.ПриборыБезПозиции,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиПриборовБезПозиции,
                            SignalFaults.DevicesWithoutPosition),
                            //проверка не присвоенных наименований сигналам
                            Check("SignalsWithoutName",
                            AsuProjectEditorLocalizationDictionary.СигналыБезНаименования,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСигналовБезНаименования,
                            SignalFaults.SignalsWithoutName),
                            //проверка диапазона аналоговых сигналов
                            Check("AnalogSignalsWithoutRange",
                            AsuProjectEditorLocalizationDictionary.АналоговыеСигналыБезДиапазона,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиАналоговыхСигналовБезДиапазона,
                            SignalFaults.AnalogSignalsWithoutRange)
                    }),
                //проверки, связанные расположением объектов
                new ProjectCheckGroup(AsuProjectEditorLocalizationDictionary.Расположение,
                    AsuProjectEditorLocalizationDictionary.ОписаниеПроверокРасположения,
                    new[]
                    {
                            Check("DevicesInOtherTerritory",
                            AsuProjectEditorLocalizationDictionary.УстройстваВЧужомПомещении,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиУстройствВЧужомПомещении,
                            LocationFaults.DevicesInOtherTerritory)
                    }),
                //проверки, связанные с кабелями и кнс
                new ProjectCheckGroup(AsuProjectEditorLocalizationDictionary.КабелиИКнс,
                    AsuProjectEditorLocalizationDictionary.ОписаниеПроверокКабелейИКнс,
                    new[]
                    {
                            //линии, не присвоенные кабелям
                            Check("LinesWithoutCable",
                            AsuProjectEditorLocalizationDictionary.ЛинииБезКабеля,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиЛинийБезКабеля,
                            CableFaults.LinesWithoutCable),
                            //кабели без указания длины
                            Check("CablesWithoutLength",
                            AsuProjectEditorLocalizationDictionary.КабелиБезДлины,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиКабелейБезДлины,
                            CableFaults.CablesWithoutLength),
                            //наличие запланированных знаков не присоединенных к трассам
                            Check("NotJoined",
                            AsuProjectEditorLocalizationDictionary.ЗнакиНеПристыкованыКТрассе,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиЗнаковНеПристыкованныхКТрассе,
                            CableFaults.NotJoined),
                            //кабели, для которых не определен путь по трассам
                            Check("CablesWithoutPath",
                            AsuProjectEditorLocalizationDictionary.НетПутиПоТрассам,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиНетПутиПоТрассам,
                            CableFaults.CablesWithoutPath),
                            //сеть кнс
                            Check("NetFindings",
                            AsuProjectEditorLocalizationDictionary.СетьКнс,
                            AsuProjectEditorLocalizationDictionary.ОписаниеПроверкиСетиКнс,
                            CableFaults.NetFindings)
                    })),
            finds.MoveToConstant());

        // Links a descriptor to its finder through one id string. For example,
        // Check("LoopAddresses", …, ConnectionFaults.LoopAddresses) adds the key "LoopAddresses"
        // to the lookup and returns a ProjectCheck carrying that same key.
        ProjectCheck Check(
            string id,
            AsuProjectEditorLocalizationDictionary title,
            AsuProjectEditorLocalizationDictionary description,
            Func<CheckedProject, ImmutableArray<ProjectFault>> find)
        {
            // Runs as a side effect of building the group array, so the order in which checks are
            // declared is the order in which entries are added.
            finds.Add(id, find);
            // Only the id, title and description go into the descriptor. The finder function stays
            // in the lookup, keyed by the same id.
            return new ProjectCheck(id, title, description);
        }
    }
}
