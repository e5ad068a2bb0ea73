/*
 * Checks that each electrical consumer on the plan is bound to a technical-task record of its own.
 * TeDictionary collects loading equipment, plus sockets that are not TE-connected and use the Self
 * loading assignment, and maps each one to its TechEquipPrp. Check walks that map and reports a
 * missing record or a record whose UnicId is already claimed; all other entries count as
 * successes. AddError wraps each message, together with its consumer, in one error entry.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка привязки ТО к потребителям
/// </summary>
public sealed class ElCheckTechnicalTask : CaeBaseCheck
{
    public ElCheckTechnicalTask(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПривязкаТОНаПланеКТЗ);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкаПривязкиТОНаПланеКТЗ);
    }

    protected override void Check()
    {
        // Идентификаторы уже использованных записей ТЗ
        var ids = new HashSet<int>();
        // The property rebuilds the map from the net on every read, so it is read once and kept in
        // a local.
        var teDictionary = TeDictionary;
        // Проходимся по узлам, проверем привязку ТО
        foreach (var (consumer, te) in teDictionary)
        {
            if (te is null)
            {
                // Не привязано ТО с плана КТЗ
                AddError(
                    string.Format(
                        ElectricaCoreLocalizationDictionary.ДляПотребителя__0__НеУстановленаЗаписьИзТЗ
                            .GetLocalizedString(),
                        consumer.TitleName), consumer);
            }
            else if (ids.Contains(te.UnicId))
            {
                // A record whose UnicId is already in ids is reported, so the first consumer
                // reached in the enumeration keeps it. For example, two consumers that both hold
                // UnicId 7 give one success and one error.
                AddError(string.Format(
                        ElectricaCoreLocalizationDictionary.ДляПотребителя__0__ЗаписьИзТЗ__1__УжеИспользована
                            .GetLocalizedString(),
                        consumer.TitleName,
                        te),
                    consumer);
            }
            else
            {
                // Only records that pass are registered, so each distinct UnicId yields at most
                // one success.
                ids.Add(te.UnicId);
                CountSuccObject++;
            }
        }
    }

    /// <summary>
    /// Словарь из потребителей и ТО
    /// </summary>
    private Dictionary<ElConsumer, TechnicalEquip?> TeDictionary
    {
        get
        {
            Dictionary<ElConsumer, TechnicalEquip?> teDictionary = new();
            foreach (var iNodeCad in AcadNet.Nodes)
            {
                // Sockets that are TE-connected, or whose loading assignment is not Self, are left
                // out of the map and never checked.
                if (iNodeCad is ElSocket)
                {
                    ElSocket consumer = (ElSocket)iNodeCad;

                    // проверка розеток, которые не используют данные маркировки
                    // подключенных потребителей
                    if (!consumer.IsTeConnected && consumer.LoadingAssignment == LoadingAssignment.Self)
                        teDictionary[consumer] = consumer.TechEquipPrp;
                }

                if (iNodeCad is ElLoadingEq)
                {
                    // проверка остальных потребителей
                    ElLoadingEq consumer = (ElLoadingEq)iNodeCad;

                    // The indexer is used rather than Add, so setting the same key again replaces
                    // the earlier value instead of throwing.
                    teDictionary[consumer] = consumer.TechEquipPrp;
                }
            }

            return teDictionary;
        }
    }

    /// <summary>
    /// Добавление ошибки на проверку
    /// </summary>
    private void AddError(string str, IAcadObject consumer)
    {
        CaeCheckErrorObj errorCao = new(str);
        errorCao.AddErrorObj(consumer);
        ErrorList.Add(errorCao);
        CountErrorObject++;
    }
}
