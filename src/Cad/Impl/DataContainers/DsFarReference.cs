using Prisarix.Acad;

namespace Cad.Impl.DataContainers;

/// <summary>
/// A link from data on one sheet to an object on another sheet: the referenced object and the
/// far link object that stands for it on the data's own sheet.
/// </summary>
public struct DsFarReference
{
    /// <summary>
    /// Id of the referenced object on the other sheet.
    /// </summary>
    public GlobalId RefId;

    /// <summary>
    /// The far link object on the data's own sheet.
    /// </summary>
    public ReferenceId FarId;
}
