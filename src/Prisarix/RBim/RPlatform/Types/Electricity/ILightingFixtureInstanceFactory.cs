using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Recognises lighting fixtures and devices among elements and wraps them.
    /// </summary>
    public interface ILightingFixtureInstanceFactory : ITypedRevitElementFactory<ILightingFixtureInstance>
    {
    }
}
