/*
 * Sorts consumer data into ElConsumerGroup lists. Each consumer is compared with the existing
 * groups in list order and joins the first one that matches; if none matches, a new group is
 * created for it. There are three matching routes. Supply objects match on GxId, phase, power,
 * name, cos phi and start coefficient. Consumers with a technical-equipment record match on record
 * equality, phase and reserve flag. All other consumers match on database id, phase, reserve flag,
 * lighting mode bucket and power. Group properties read the group's first member, so a consumer is
 * always compared against the first consumer that founded the group.
 */
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Data;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Методы для работы с группами потребителей
/// </summary>
[Component]
public sealed class ElConsumerGroupService
{
    /// <summary>
    /// Сгруппировать потребителей по группам
    /// </summary>
    /// <param name="consumers">Потребители</param>
    /// <param name="calculationMode">Режим расчета групп приборов</param>
    public static List<ElConsumerGroup> GroupConsumers(IEnumerable consumers, PowerCalculationMode calculationMode)
    {
        // Grouping runs first. The mode is set only afterwards because the PowerCalculationMode
        // setter recomputes a group's caption only when the group already has consumers.
        List<ElConsumerGroup> groupList = GroupConsumers(consumers);
        foreach (var group in groupList)
        {
            group.PowerCalculationMode = calculationMode;
        }
        return(groupList);
    }


    /// <summary>
    /// Сгруппировать потребителей по группам
    /// </summary>
    /// <param name="consumers">Потребители</param>
    public static List<ElConsumerGroup> GroupConsumers(IEnumerable consumers)
    {
        List<ElConsumerGroup> groupList = new List<ElConsumerGroup>();
        // The explicit element type makes foreach cast every item of the non-generic sequence to
        // ElConsumerData. An item of any other type throws InvalidCastException. Null items pass
        // the cast and are skipped below.
        foreach (ElConsumerData consumer in consumers)
        {
            if (null == consumer)
            {
                continue;
            }

            // The supply check comes first, so a supply object is grouped with other supply
            // objects even if it also carries a technical-equipment record.
            if (consumer.IsSupply)
            {
                GroupConsumersBySupply(consumer, groupList);
                continue;
            }
            if (null != consumer.TechEquip)
            {
                GroupConsumersByRtm(consumer, groupList);
            }
            else
            {
                GroupConsumersByType(consumer, groupList);
            }
        }
        return groupList;
    }
    /// <summary>
    /// Объекты питания разгруппируются независимо
    /// </summary>
    private static void GroupConsumersBySupply(ElConsumerData consumer, List<ElConsumerGroup> groupList)
    {
        foreach (ElConsumerGroup group in groupList)
        {
            // Power, cos phi and start coefficient are compared with a tolerance, while the name
            // must match exactly. Here Name is the group's CUSTOM_OBJECT name, which is its first
            // consumer's name.
            if (group.GxId == consumer.GxId &&
                group.Phase == consumer.Phase &&
                group.Pnom.EqualsWithEpsilon(consumer.Pnom) &&
                group.Name == consumer.Name &&
                group.CosPhi.EqualsWithEpsilon(consumer.CosPhi) &&
                group.Kstart.EqualsWithEpsilon(consumer.Kstart) 
               )
            {
                group.Add(consumer);
                return;
            }
        }
        // A CUSTOM_OBJECT group takes its Name from its first consumer, which is what later supply
        // consumers are compared against.
        ElConsumerGroup elConsumerGroup = new ElConsumerGroup
        {
            ConsumerType = ElConsumerType.CUSTOM_OBJECT,
        };
        elConsumerGroup.Add(consumer);
        groupList.Add(elConsumerGroup);
    }

    /// <summary>
    /// Попробовать сгруппировать потребителей объектов из базы
    /// </summary>
    /// <param name="consumer">Потребители</param>
    /// <param name="groupList">Группы</param>
    private static void GroupConsumersByType(ElConsumerData consumer, List<ElConsumerGroup> groupList)
    {
        // A consumer whose object has no database specification, or whose database reference is
        // empty, returns without being added anywhere. Such consumers therefore do not appear in
        // the resulting list.
        if (consumer.ConsumerObject is not IDbSpecificationObject dbObj || (dbObj is IRefToDb refToDb && refToDb.IsEmptyDbRef()))
        {
            return;
        }

        foreach (ElConsumerGroup group in groupList)
        {
            // A consumer that is not a lighting consumer gets the enum default, which
            // LightingWorkModeGroup maps to bucket 0.
            var consumerLworkMode = (consumer.ConsumerObject as ILightingConsumerInfo)?.WorkMode ?? default;
            if (group.DbId == dbObj.DbId &&
                group.Phase == consumer.Phase &&
                group.IsReservedEquipFound == consumer.IsReservedEquipFound
                && LightingWorkModeGroup(group.LightingWorkMode) == LightingWorkModeGroup(consumerLworkMode)
                && group.Pnom.EqualsWithEpsilon(consumer.Pnom))
            {
                // Two zero-power consumers are kept apart when their reactive loads differ. For
                // example, a group with Pnom 0 and Qnom 2 and a consumer with Pnom 0 and Qnom 3 do
                // not merge, and the search moves on to the next group.
                if (group.Pnom.EqualsWithEpsilon(0) &&
                    consumer.Pnom.EqualsWithEpsilon(0) &&
                    group.Qnom.EqualsWithEpsilon(consumer.Qnom) == false)
                {
                    continue;
                }
                // Category and the concrete runtime type of the database object must also agree.
                // Otherwise the loop keeps looking, and a new group is made if nothing fits.
                if(group.ObjCategory == consumer.ObjCategory &&
                group.DbObject.GetType() == dbObj.GetType())
                {
                    group.Add(consumer);
                    return;
                }
                
                 
            }
        }
        // DbObject is stored through an "as" cast, so it is null when the specification object
        // does not implement IRefToDb.
        ElConsumerGroup elConsumerGroup = new ElConsumerGroup
        {
             ConsumerType = ElConsumerType.DB_OBJECT, 
             DbId = dbObj.DbId, 
             DbObject = dbObj as IRefToDb
        };
        elConsumerGroup.Add(consumer);
        groupList.Add(elConsumerGroup);
    }

    /// <summary>
    /// Maps lighting modes to comparison buckets so that FULL and FULL_ES group together. USUAL and
    /// SECURITY each form their own bucket, and every other value, including the default for
    /// non-lighting consumers, falls into 0.
    /// </summary>
    private static int LightingWorkModeGroup(ElLtWorkMode workMode)
    {
        switch (workMode)
        {
            case ElLtWorkMode.FULL:
            case ElLtWorkMode.FULL_ES:
                return 1;
            case ElLtWorkMode.USUAL:
                return 2;
            case ElLtWorkMode.SECURITY:
                return 3;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Попробовать сгруппировать потребителей объекты с привязкой к технологии
    /// </summary>
    /// <param name="consumer">Потребители</param>
    /// <param name="groupList">Группы</param>
    private static void GroupConsumersByRtm(ElConsumerData consumer, List<ElConsumerGroup> groupList)
    {
        if (null==consumer.TechEquip)
        {
            ElConsumerGroup elConsumerGroup = new ElConsumerGroup
            {
                ConsumerType = ElConsumerType.CUSTOM_OBJECT,
            };
            elConsumerGroup.Add(consumer);
            groupList.Add(elConsumerGroup);
            return;
        }
        
        GroupConsumerByTe(consumer, groupList);
    }
    /// <summary>
    /// A matching TE group needs an equal record according to IsEqualRecord, the same phase and the
    /// same reserve flag. Power and category are not compared here.
    /// </summary>
    private static void GroupConsumerByTe(ElConsumerData consumer, List<ElConsumerGroup> groupList)
    {
        TechnicalEquip newTe = consumer.TechEquip;
        foreach (ElConsumerGroup group in groupList)
        {
            if (group.TeRec != null && 
                newTe.IsEqualRecord(group.TeRec) &&
                group.Phase == consumer.Phase &&
                group.IsReservedEquipFound == consumer.IsReservedEquipFound)
            {
                group.Add(consumer);
                return;
            }
        }

        // TE_OBJECT makes the group's TeRec and Name come from the first consumer's
        // technical-equipment record.
        ElConsumerGroup elConsumerGroup = new ElConsumerGroup()
        {
            ConsumerType = ElConsumerType.TE_OBJECT
        };
        elConsumerGroup.Add(consumer);
        groupList.Add(elConsumerGroup);
    }
}
