/*
 * Declares the contract for a reserve power supply device, built on the current-control, control
 * and general device contracts it inherits. Its members carry attributes, not logic. SpecTable and
 * SpecField place the device in a specification table, Property entries expose values to an editor
 * by category, and Markable entries supply marking values. Text keys come from the statically
 * imported localization dictionary. Several members are redeclared with new to hide same-named
 * inherited members.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Localization.OpsDeviceSpecLocalizationDictionary;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Reflection;
using Prisarix.Data;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

/// <summary>
/// The specification table is grouped under the reserve power supply category.
/// </summary>
[SpecTable(Text = reserve_power_supply_name, Category = CategoryType.SpecReservePowerSupply)]
public interface IOpsReservePowerSupply : ICurrentControlDevice, IControlDevice, IOpsDevice
{
    /// <summary>
    /// Запись резервного источника питания.
    /// </summary>
    [SpecField(Text = catalog_name)]
    new DbOpsReservePowerSupply Db { get; }
    
    /// <summary>
    /// Registered under its own name but hidden from the editor, so it has no Text or Category.
    /// </summary>
    [Property(Name = nameof(ExternalCapacity), Visible = false)]
    double ExternalCapacity { get; }

    /// <summary>
    /// Marked ReadOnly for the editor, which matches its getter-only declaration.
    /// </summary>
    [Property(Text = bus_operative_capacity_name, Description = connected_capacity_sum_name, ReadOnly = true,
        Category = CategoryType.SpecControllerPowerCurrents)]
    double CapacityWithAssuranceFactor { get; }

    /// <summary>
    /// Redeclared with new and no attributes, so access through this interface resolves here rather
    /// than to the inherited Capacity.
    /// </summary>
    new double Capacity { get; }

    /// <summary>
    /// No Property attribute: it is settable in code but not declared for the editor.
    /// </summary>
    double CurrentCapacity { get; set; }

    [Property(Text = operative_current, Category = CategoryType.SpecControllerPowerCurrents)]
    double CurrentCapacityWithAssuranceFactor { get; set; }

    [Property(Text = safety_factor, Category = CategoryType.SpecControllerPowerCurrents)]
    double AssuranceFactor { get; set; }

    /// <summary>
    /// The standby and fire currents are getter-only, unlike the working hours below.
    /// </summary>
    [Property(Text = current_standby, Category = CategoryType.SpecControllerPowerCurrents)]
    double CapacityStandBy { get; }

    [Property(Text = current_fire, Category = CategoryType.SpecControllerPowerCurrents)]
    double CapacityAlarm { get; }

    /// <summary>
    /// Расшифровка КУ.
    /// </summary>
    [Markable(managed_module_name)]
    string ControlDevice { get; }
    
    /// <summary>
    /// Номер ПЦН/ИПР.
    /// </summary>
    [Property(Text = control_device_number_name, Category = CategoryType.Marking)]
    [Markable(control_device_number_name)]
    new string ControlDeviceNumber {get;set;}

    [Property(Text = time_device_fire, Category = CategoryType.SpecControllerPowerCurrents)]
    double WorkingHoursAlarm { get;set; }

    [Property(Text = time_device_standby, Category = CategoryType.SpecControllerPowerCurrents)]
    double WorkingHoursStandBy { get;set; }

    /// <summary>
    /// Номер устройства.
    /// </summary>
    [Markable(controller_device_name)]
    string MarkControllerDevice { get; }

    /// <summary>
    /// Поездной номер к которому подключен БРШС.
    /// </summary>
    [Markable(slave_train_number_name)]
    string MarkSlaveTrainNumber { get; }

    /// <summary>
    /// These marks have no Property attribute, so they are declared only for marking.
    /// </summary>
    [Markable(slave_train_label_name)]
    string MarkSlaveTrainLabel { get; }

    [Markable(train_number_name)]
    string MarkTrainNumber { get; }

    [Markable(address_train_number_name)]
    string AddressTrainNumber { get; }

    /// <summary>
    /// Тип подключения батареи.
    /// </summary>
    [Property(Name = "BatteryConnectType", Text = batt_connect_type_name, Category = CategoryType.Common)]
    new OpsBatteryConnectType BatteryConnectType { get; set; }

    /// <summary>
    /// Параллельное подключение.
    /// </summary>
    [Property(Name = nameof(ParallelConnectionCount), Text = parallel_connected_count,
        Category = CategoryType.Common)]
    new int ParallelConnectionCount { get; set; }

    /// <summary>
    /// Последовательное подключение.
    /// </summary>
    [Property(Name = nameof(SerialConnectionCount), Text = serial_connected_count, Category = CategoryType.Common)]
    new int SerialConnectionCount { get; set; }

    /// <summary>
    /// The battery type is picked by database id through an editor typed to storage battery
    /// records. HasResetMenuItem requests a reset entry.
    /// </summary>
    [Property(Text = batt_type_name, Category = CategoryType.Common, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
       HasResetMenuItem = true)]
    new int BatteryDbId { get; set; }

    /// <summary>
    /// Exposes the battery as an object alongside the numeric BatteryDbId, with no editor
    /// attribute.
    /// </summary>
    IOpsStorageBattery Batteries { get; }

    /// <summary>
    /// Getter-only and without attributes, like MaxFireCurrent below.
    /// </summary>
    double MaxDutyCurrent { get; }

    double MaxFireCurrent { get; }
}
