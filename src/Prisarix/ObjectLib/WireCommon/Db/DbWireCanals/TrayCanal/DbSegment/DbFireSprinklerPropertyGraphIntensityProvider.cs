/*
 * Exposes a gutter canal's permissible-load graph to the graph editor by returning its
 * MaxLoadingFunc after rejecting a null object.
 */
using Prisarix.CAE.GraphEditor;
using Prisarix.Studio.GraphEditor;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;

public sealed class DbFireSprinklerPropertyGraphIntensityProvider : IPropertyGraphProvider<DbScsGutterCanal>
{
    public GraphItem GetGraph(DbScsGutterCanal editObject)
    {
        Guard.ThrowIf.Argument.IsNull(editObject, nameof(editObject));
        return editObject.MaxLoadingFunc;
    }
}
