using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.Ifaces
{
    /// <summary>
    /// Расчёт освещённости точечным методом; поддерживает расчёт нескольких контуров сразу.
    /// </summary>
    public interface IElPointMethodLightService : ILightCalcService
    {
    }
}
