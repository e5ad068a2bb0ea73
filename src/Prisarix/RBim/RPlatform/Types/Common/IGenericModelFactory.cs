using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Common
{
    /// <summary>
    /// Recognises generic model elements and wraps them.
    /// </summary>
    public interface IGenericModelFactory : ITypedRevitElementFactory<IGenericModel>
    {
    }
}
