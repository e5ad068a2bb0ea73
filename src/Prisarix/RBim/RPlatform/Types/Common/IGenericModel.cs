/*
 * Typed generic model element exposing text properties such as key mark, manufacturer and
 * description, plus a numeric cost.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Common
{
    /// <summary>
    /// Revit GenericModel
    /// </summary>
    public interface IGenericModel : ITypedRevitElement
    {
        string KeyMark { get; }
        string Manufacturer { get; }
        string Comment { get; }
        string Url { get; }
        string Description { get; }
        double Cost { get; }
    }

}
