/*
 * Radiator contract built on the heating device and redrawable device contracts. It adds a
 * read-only section count, power, and flags for sections and the Maevski tap.
 */
using Prisarix.Data;

namespace Prisarix.Heating.Nets.Radiators
{
    public interface IRadiator : IHeatingDevice, IHeatingReDrawableDevice, BrineRiaPresentBypassProvider, IAutoSelectProvider
    {
        bool IsMaevskiPositionSelectReadonly { get; }

        int SectionCount { get; }
        double Power { get; }

        bool IsSectionRadiator { get; }

        bool IsPresentMaevskiTap { get; }
    }
}
