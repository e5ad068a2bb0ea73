/*
 * Database converter that runs once per data source. Unless the source is already marked, it walks
 * every data object and replaces the graphic view of each stored IDbGraphic with SubMeshMerger's
 * merged mesh when merging is needed. It saves each changed object, then marks the converter as
 * applied.
 */
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Reflection;

namespace Prisarix.Graphic.Db;

public sealed class DbMeshMergerConverter : IDbConverter
{
    public const string ConverterName = "DbMeshMergeConverter";

    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource);

        if (dataTypedSource.DataSource.IsConverterApplied(ConverterName))
            return;

        foreach (var dataObject in dataTypedSource.DataObjects)
        {
            // Objects without a graphic view are skipped.
            if (dataObject.Object is IDbGraphic {GraphicView: { } gView} graphic)
            {
                var mergeHelper = new SubMeshMerger(gView);
                if (mergeHelper.IsMergeNeeded())
                {
                    graphic.GraphicView = mergeHelper.GetMergedMesh();
                    dataObject.SaveObject(graphic);
                }
            }
        }

        // The mark is set only after the loop, so if the pass throws, the next call repeats it.
        dataTypedSource.DataSource.SetAppliedConverter(ConverterName);
    }

    public int PriorityLevel => 0;
}
