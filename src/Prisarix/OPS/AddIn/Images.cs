namespace Prisarix.OPS.AddIn;

/// <summary>
/// Icon keys; each member name is used as the image name, so renaming a member changes which icon
/// is looked up.
/// </summary>
public enum Images
{
    scsdb,

    /// <summary>
    /// ScsProject iconize(16)
    /// </summary>
    wsprj,
    /// <summary>
    /// ScsProject iconize(16)
    /// </summary>
    wsprj16,


    /// <summary>
    /// Иконка для схемы ывод
    /// </summary>
    OpsSchema,

    /// <summary>
    /// Report document icons (large and small).
    /// </summary>
    BomReport,
    BomReport1,
}
