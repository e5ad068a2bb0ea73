/*
 * Supplies the detail rows shown under supply records of the current report, using the supply
 * information computed for each device of the net. GetChildren turns a supply record into a row
 * for the consumer control device itself when applicable, then one row per current provider with
 * its coefficient. For a reserve power supply it also adds a block of summary rows. A list of
 * already expanded records stops the same record from being expanded twice. That list is reset
 * whenever a reserve power supply record is requested, so each reserve supply starts a fresh pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using static Prisarix.OPS.AddIn.Localization.OpsAddinLocalizationDictionary;

namespace Prisarix.OPS.AddIn.Reports.Current;

public sealed class SupplyChildrenProvider : IChildProvider
{
    /// <summary>
    /// Records expanded since the last reserve power supply record was requested; it prevents
    /// repeated expansion inside one supply's tree.
    /// </summary>
    private readonly List<ISupplyRecord> _accountedRecords = new();

    public SupplyChildrenProvider(Dictionary<ICurrentControlDevice, DeviceSupplyInfo> deviceSupplyInfos)
    {
        DeviceSupplyInfos = deviceSupplyInfos;
    }

    private Dictionary<ICurrentControlDevice, DeviceSupplyInfo> DeviceSupplyInfos { get; }

    public IList GetChildren(object obj)
    {
        // Objects that are not supply records, and records whose supply is not a current-control
        // device, give an empty list.
        var supplyRecord = obj as ISupplyRecord;
        var result = new List<OpsCurrentRecord>();
        if (supplyRecord is null)
        {
            return result;
        }

        // This must run before the Contains check. Otherwise, requesting a reserve supply record
        // again after its tree was expanded would return nothing.
        DropAccountedIfNewRoot(supplyRecord);
        if (_accountedRecords.Contains(supplyRecord))
        {
            return result;
        }

        // A record is marked as expanded even when it produces no rows below it.
        _accountedRecords.Add(supplyRecord);

        if (supplyRecord.Supply is not ICurrentControlDevice supply)
        {
            return result;
        }

        GetRecords(supply, result);
        if (supplyRecord.Supply is IOpsReservePowerSupply reservePowerSupply)
        {
            result.AddRange(GetSummaryInfo(reservePowerSupply));
        }

        return result;
    }

    private void DropAccountedIfNewRoot(ISupplyRecord deviceRecord)
    {
        if (deviceRecord.Supply is IOpsReservePowerSupply)
        {
            _accountedRecords.Clear();
        }
    }

    private OpsCurrentRecord GetRecordForDevice(ICurrentProvider currentProvider, ICurrentControlDevice parent,
        double k)
    {
        var currentProviderObj = (object)currentProvider;
        OpsCurrentDeviceRecordBase newRecord;
        // A consumer control device gets a record that carries the device as its supply, which
        // lets GetChildren expand it in turn. Any other provider gets a plain device record.
        if (currentProvider is IConsumerControlDevice)
        {
            newRecord = new OpsControlDeviceRecord { Supply = (IAcadObject)currentProviderObj };
        }
        else
        {
            newRecord = new OpsCurrentDeviceRecord();
        }

        FillRecord(newRecord, parent, k, GetDeviceName((IAcadObject)currentProviderObj),
            currentProvider.Ialarm, currentProvider.IstandBy);

        return newRecord;
    }

    private static string GetDeviceName(IAcadObject currentProviderObj)
    {
        // A device without a database reference is shown as "-".
        if (currentProviderObj.DbRef is null)
        {
            return "-";
        }

        return currentProviderObj.DbRef.DbName;
    }

    private static void FillRecord(OpsCurrentDeviceRecordBase newRecord, ICurrentControlDevice parent,
        double k, string deviceName, double ialarm, double istandBy)
    {
        newRecord.DeviceName = deviceName;
        newRecord.Alarm = ialarm;
        newRecord.StandBy = istandBy;
        newRecord.K = k;
        newRecord.ParentDevice = parent;
    }

    private void GetRecords(ICurrentControlDevice parent, ICollection<OpsCurrentRecord> records)
    {
        if (parent is IConsumerControlDevice consumer)
        {
            // A consumer device lists itself first, with coefficient 1, ahead of its providers.
            records.Add(GetConsumerDeviceRecord(consumer));
        }

        // The parent must have an entry in the dictionary, or the indexer throws
        // KeyNotFoundException. Each child's coefficient is read from the parent's K map, keyed by
        // that child.
        foreach (var child in DeviceSupplyInfos[parent].CurrentProviders)
        {
            records.Add(GetRecordForDevice(child, parent, DeviceSupplyInfos[parent].K[child]));
        }
    }

    private OpsCurrentRecord GetConsumerDeviceRecord(IConsumerControlDevice consumer)
    {
        // In ByMaxLoad mode the alarm and standby columns use the annunciator maxima. In any other
        // mode both columns show the same Idevice value.
        var res = new OpsCurrentDeviceRecord();
        FillRecord(res,
            consumer,
            1,
            GetDeviceName(consumer),
            consumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad
                ? consumer.MaxFireCurrentOfAnnunciator
                : consumer.Idevice,
            consumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad
                ? consumer.MaxDutyCurrentOfAnnunciator
                : consumer.Idevice);
        return res;
    }

    private IEnumerable<OpsCurrentRecord> GetSummaryInfo(IOpsReservePowerSupply supply)
    {
        // The list starts with an empty summary record placed ahead of the totals.
        var summaryRecords = new List<OpsCurrentSummaryRecord> { new() };
        // Values are rounded to two decimals and formatted with the current culture, while the
        // working hours below use invariant formatting.
        summaryRecords.Add(new OpsCurrentSummaryRecord
        {
            Text = string.Format(Пусковые_токи_мА.GetLocalizedString(), Array.Empty<object>()),
            Alarm = Math.Round(supply.Ialarm, 2).ToString(),
            StandBy = Math.Round(supply.IstandBy, 2).ToString()
        });
        summaryRecords.Add(new OpsCurrentSummaryRecord
        {
            Text = string.Format(ТребуемаяЕмкостьДляРежимаДежурный_0_чИРежим_Пожар__1_ч_W__А_ч.GetLocalizedString(),
                supply.WorkingHoursStandBy.ToInvariantString(),
                supply.WorkingHoursAlarm.ToInvariantString()),
            Alarm = Math.Round(supply.CapacityAlarm, 2).ToString(),
            StandBy = Math.Round(supply.CapacityStandBy, 2).ToString()
        });
        // This row puts alarm plus standby capacity in the Alarm column only, rounded to two
        // decimals. For example, 1.234 and 2.5 give 3.73.
        summaryRecords.Add(new OpsCurrentSummaryRecord
        {
            Text = СуммарнаяЕмкостьДляДежурногоРежимаИРежима_Пожар__W__А_ч.GetLocalizedString(),
            Alarm = Math.Round(supply.CapacityAlarm + supply.CapacityStandBy, 2).ToString()
        });
        // When the supply has no database entry, the capacity rows show 0 instead of reading
        // Capacity or CapacityWithAssuranceFactor.
        summaryRecords.Add(new OpsCurrentSummaryRecord
        {
            Text = ЕмкостьРИП_W__А_ч.GetLocalizedString(),
            Alarm = (supply.Db is null ? 0 : supply.Capacity).ToString()
        });
        summaryRecords.Add(new OpsCurrentSummaryRecord
        {
            Text = string.Format(ТребуемаяЕмкостьРИПСУчетомКоэф_Использования_0__W__А_ч.GetLocalizedString(), supply.AssuranceFactor),
            Alarm = (supply.Db is null ? 0 : supply.CapacityWithAssuranceFactor).ToString()
        });

        return summaryRecords;
    }
}
