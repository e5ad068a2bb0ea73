using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The paper a scheme of a part of the project is drawn on.
/// </summary>
[DataType(Name = "AsuScheme", Text = AsuDbLocalizationDictionary.Scheme)]
public sealed class DbAsuScheme : DbObject
{
    /// <summary>The id of the paper the scheme is drawn on.</summary>
    [DataFieldPrimitive(Name = "PaperId")]
    public int PaperId { get; set; }

    /// <summary>The kind of the part drawn.</summary>
    [DataFieldPrimitive(Name = "PartKind")]
    public SchemePartKind PartKind { get; set; }

    /// <summary>The id of the part drawn.</summary>
    [DataFieldPrimitive(Name = "PartId")]
    public int PartId { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
