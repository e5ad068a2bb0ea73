using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Cad.Impl.DataContainers;

/// <summary>
/// The field layout of one version of a named data structure: the fields in the order their
/// values are stored.
/// </summary>
public sealed class DsFields
{
    public DsFields(string dataName, int versionId, IEnumerable<DF_INFO> fields)
    {
        DataName = dataName;
        VersionId = versionId;
        Fields = fields?.ToList() ?? new List<DF_INFO>();
    }

    /// <summary>
    /// Name under which the structure is registered.
    /// </summary>
    public string DataName { get; }

    /// <summary>
    /// Version of the layout.
    /// </summary>
    public int VersionId { get; }

    /// <summary>
    /// Fields in storage order; a value's index in the data equals its field's position here.
    /// </summary>
    public List<DF_INFO> Fields { get; }

    public override string ToString() => DataName + " v" + VersionId + " (" + Fields.Count + " fields)";
}
