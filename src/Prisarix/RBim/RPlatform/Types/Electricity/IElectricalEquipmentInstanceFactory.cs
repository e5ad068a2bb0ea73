using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Recognises electrical equipment among elements and wraps it.
    /// </summary>
    public interface IElectricalEquipmentInstanceFactory : ITypedRevitElementFactory<IElectricalEquipmentInstance>
    {
    }
}
