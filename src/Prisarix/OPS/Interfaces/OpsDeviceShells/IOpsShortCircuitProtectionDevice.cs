/*
 * Declares the contract for a short-circuit protection device, combining the general device
 * contract with current-providing and renumbering contracts. Its members are attribute-bearing
 * getters: SpecTable and SpecField place it in the power supply specification, and Markable
 * members supply marking values under localized keys.
 */
using Prisarix.CAE.Composer;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Localization.OpsDeviceSpecLocalizationDictionary;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Data;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

[SpecTable(Text = short_circuit_protection_device_name, Category = CategoryType.SpecPowerSupply)]
public interface IOpsShortCircuitProtectionDevice : IOpsDevice, ICurrentProvider, IComposeRenumberDevice
{
    /// <summary>
    /// The new Db hides the inherited record with the short-circuit protection record type.
    /// </summary>
    [SpecField(Text = catalog_name)]
    new DbOpsShortCircuitProtectionDevice Db { get; }

    /// <summary>
    /// Расшифровка КУ.
    /// </summary>
    [Markable(managed_module_name)]
    string MarkControlDevice { get; }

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
    /// Like the marks above, these are getter-only and declared only for marking.
    /// </summary>
    [Markable(slave_train_label_name)]
    string MarkSlaveTrainLabel { get; }

    [Markable(train_number_name)]
    string MarkTrainNumber { get; }

    [Markable(address_train_number_name)]
    string AddressTrainNumber { get; }
}
