/*
 * Electrical system kinds with fixed, non-contiguous integer values; it is not a flags enum, so
 * values are not combined.
 */
using System;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Revit Electrical System Type
    /// </summary>
    public enum ElectricalSystemType
    {
        UndefinedSystemType = 0,
        Data = 5,
        PowerCircuit = 6,
        Telephone = 9,
        Security = 10,
        FireAlarm = 11,
        NurseCall = 12,
        Controls = 13,
        Communication = 14,
        PowerBalanced = 30,
        PowerUnBalanced = 31
    }
}
