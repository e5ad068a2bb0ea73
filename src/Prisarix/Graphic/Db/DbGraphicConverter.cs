/*
 * Compresses the stored graphic bytes of every data object read from a source whose branch version
 * is below 19, and leaves newer sources untouched.
 */
using System.Reflection;
using Prisarix.Data;
using Prisarix.Data.SerializationConverters;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Конвертер графических данных после бинарной десериализации
/// </summary>
public sealed class DbGraphicConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource);
        if (dataTypedSource.DataSource.BranchVersion >= 19) return;

        // The column name comes from the Graphic property's DataFieldPrimitive attribute
        // ("GraphicInBytes"), so renaming it there changes which column is converted.
        var name = typeof(DbGraphic)
            .GetProperty(nameof(DbGraphic.Graphic))
            ?.GetCustomAttribute<DataFieldPrimitiveAttribute>()
            ?.Name;
        Guard.ThrowIf.Variable.IsNull(name);

        foreach (var o in dataTypedSource.DataObjects)
        {
            // Null or non-byte values are skipped.
            if (o.GetSqlValue(name) is not byte[] bytes) continue;

            var zipBytes = ZipService.Zip(bytes);
            o.SetSqlValue(name, zipBytes);
        }
    }

    public int PriorityLevel => 0;
}
