/*
 * Gives the fields of the shell, reserve power supply and short-circuit protection device their
 * caption keys, with an English default text for each key. Callers refer only to the member names.
 * The LocalizationEnum attribute names the dictionary that holds these keys. SuppressMessage turns
 * off only the naming inspection, because every member name is lower-case snake_case.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Localization;

/// <summary>
/// Captions of the specification and property fields of the device shells (shell, reserve power supply,
/// short-circuit protection device). The shell interfaces import it with using static and name the members
/// directly. Members have explicit numbers, which are the keys the platform translates.
/// </summary>
[LocalizationEnum("OpsDeviceSpecLocalizationDictionary")]
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum OpsDeviceSpecLocalizationDictionary
{
    /// <summary>
    /// The members are sorted by name and their values run from 0 to 29 with no gaps. C# lets two
    /// members share a value, so a new member needs the next free number, 30. Reusing a number
    /// would make it an alias of an existing key.
    /// </summary>
    [DefaultLocalizeValue("Address train number")]
    address_train_number_name = 0,

    [DefaultLocalizeValue("Battery connection")]
    batt_connect_type_name = 1,

    [DefaultLocalizeValue("Battery type")]
    batt_type_name = 2,

    /// <summary>
    /// The unit follows the comma in each numeric caption: A*h here, mA for the two currents below,
    /// A for operative_current and h for the two work times.
    /// </summary>
    [DefaultLocalizeValue("Operative capacity with the safety factor, A*h")]
    bus_operative_capacity_name = 3,

    [DefaultLocalizeValue("Cable length in the shell, m")]
    cable_length_in_shell = 4,

    [DefaultLocalizeValue("Catalogue record")]
    catalog_name = 5,

    [DefaultLocalizeValue("Sum of the capacities the connected devices need")]
    connected_capacity_sum_name = 6,

    [DefaultLocalizeValue("Connected devices")]
    connected_devices = 7,

    [DefaultLocalizeValue("Control device number")]
    control_device_number_name = 8,

    [DefaultLocalizeValue("Controller")]
    controller_device_name = 9,

    /// <summary>
    /// The alarm and duty currents are in milliamperes, while operative_current is in amperes, so a
    /// draw of 150 mA corresponds to 0.15 under that caption.
    /// </summary>
    [DefaultLocalizeValue("Current in alarm, mA")]
    current_fire = 10,

    [DefaultLocalizeValue("Current on duty, mA")]
    current_standby = 11,

    [DefaultLocalizeValue("Horizontal spacing between equipment, mm")]
    horizontal_spacing_between_equipment = 12,

    [DefaultLocalizeValue("Horizontal spacing from the shell walls, mm")]
    horizontal_spacing_equipment = 13,

    [DefaultLocalizeValue("Managed module")]
    managed_module_name = 14,

    [DefaultLocalizeValue("Operative current, A")]
    operative_current = 15,

    /// <summary>
    /// The parallel and serial battery counts are separate keys. Their texts differ only in the
    /// word for the connection type.
    /// </summary>
    [DefaultLocalizeValue("Batteries connected in parallel")]
    parallel_connected_count = 16,

    [DefaultLocalizeValue("Reserve power supply")]
    reserve_power_supply_name = 17,

    [DefaultLocalizeValue("Safety factor")]
    safety_factor = 18,

    [DefaultLocalizeValue("Batteries connected in series")]
    serial_connected_count = 19,

    [DefaultLocalizeValue("Shell")]
    shell_name = 20,

    [DefaultLocalizeValue("Shell number")]
    shell_number_name = 21,

    [DefaultLocalizeValue("Short-circuit protection device")]
    short_circuit_protection_device_name = 22,

    [DefaultLocalizeValue("Slave train label")]
    slave_train_label_name = 23,

    [DefaultLocalizeValue("Slave train number")]
    slave_train_number_name = 24,

    /// <summary>
    /// Both work times are in hours. The alarm time at value 25 and the duty time at value 26 sit
    /// next to each other only because of the name order.
    /// </summary>
    [DefaultLocalizeValue("Work time in alarm, h")]
    time_device_fire = 25,

    [DefaultLocalizeValue("Work time on duty, h")]
    time_device_standby = 26,

    [DefaultLocalizeValue("Train number")]
    train_number_name = 27,

    [DefaultLocalizeValue("Vertical spacing between equipment, mm")]
    vertical_spacing_between_equipment = 28,

    /// <summary>
    /// This is the last member, with value 29. It has no trailing comma, so a member added after it
    /// needs a comma added on this line as well.
    /// </summary>
    [DefaultLocalizeValue("Vertical spacing from the shell walls, mm")]
    vertical_spacing_equipment = 29
}
