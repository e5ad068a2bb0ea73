/*
 * Flags enum for lighting modes. The bits combine, so Normal | Emergency is 3 and None is 0.
 */
using System;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    [Flags]
    internal enum LpmLightingModes
    {
        None = 0,
        Normal = 1 << 0,
        Emergency = 1 << 1,
    }
}
