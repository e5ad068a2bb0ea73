using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.Ifaces
{
    /// <summary>
    /// Расчёт освещённости помещения методом коэффициента использования.
    /// </summary>
    public interface IElLightingCalcService : ILightCalcService
    {
    }
}
