/*
 * Lists four voltage schemes, and EnumAttribute pairs each member with its display text.
 */
namespace Prisarix.CAE;

using Prisarix.Reflection;

[EnumAttribute
(
    VoltageSchema.Voltage220_380, "220/380",
    VoltageSchema.Voltage230_400, "230/400",
    VoltageSchema.Voltage380_660, "380/660",
    VoltageSchema.Voltage400_690, "400/690"
)]
public enum VoltageSchema
{
    /// <summary>
    /// Implicit values run from 0 to 3 in declaration order, so reordering members changes their
    /// numbers.
    /// </summary>
    Voltage220_380,
    Voltage230_400,
    Voltage380_660,
    Voltage400_690,
}
