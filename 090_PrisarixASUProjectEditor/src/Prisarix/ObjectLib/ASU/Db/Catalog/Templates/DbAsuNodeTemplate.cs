using System.Collections.Immutable;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A node template of the catalog: a kit whose items are the units of the node, one for each device.
/// </summary>
[DataType(Name = "AsuNodeTemplate", Text = AsuDbLocalizationDictionary.Node)]
public sealed class DbAsuNodeTemplate : DbUtilitySet
{
    /// <summary>The prefix the names of the template's instances start with.</summary>
    [DataFieldPrimitive(Name = "InstancePrefix")]
    public string InstancePrefix { get; set; } = string.Empty;

    /// <summary>The template's units, in the kit's order.</summary>
    public ImmutableArray<DbAsuNodeTemplateUnit> Units => GetChildren<DbAsuNodeTemplateUnit>().ToImmutableArray();
}
