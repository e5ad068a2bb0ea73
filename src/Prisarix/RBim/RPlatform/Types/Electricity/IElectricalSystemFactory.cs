using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Recognises electrical systems among elements and wraps them.
    /// </summary>
    public interface IElectricalSystemFactory : ITypedRevitElementFactory<IElectricalSystem>
    {
    }
}
