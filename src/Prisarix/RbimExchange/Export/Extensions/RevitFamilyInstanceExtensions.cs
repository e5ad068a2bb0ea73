/*
 * Finds the first geometry instance among a family instance's geometry and returns its symbol
 * geometry. The result is false when there is no instance or when its symbol geometry is null.
 */
using System.Linq;

namespace Prisarix.RbimExchange.Export.Extensions
{
    using RBim.RPlatform.General;
    using RBim.RPlatform.Geometry;
    using Guard;

    public static class RevitFamilyInstanceExtensions
    {
        public static bool TryGetSymbolGeometry(this IRevitFamilyInstance familyInstance, out IGeometryElement symbolGeometry)
        {
            ThrowIf.Argument.IsNull(familyInstance, nameof(familyInstance));
            var symbol = familyInstance.GetGeometry().OfType<IGeometryInstance>().FirstOrDefault();
            symbolGeometry = symbol?.GetSymbolGeometry();
            return symbolGeometry != null;
        }
    }
}
