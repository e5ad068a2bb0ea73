using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Fetches project templates out of the catalogue.
/// </summary>
/// <remarks>
/// A project template is a <c>DbAsuNodeTemplate</c> found among the
/// catalogue's complexes by its reference.
/// </remarks>
public static class ProjectTemplates
{
    /// <summary>
    /// The project template named by a catalogue reference.
    /// </summary>
    /// <param name="catalog">The catalogue to read.</param>
    /// <param name="reference">The catalogue reference of the template.</param>
    /// <returns>
    /// The template; <c>null</c> when the catalogue holds no project
    /// template by that reference.
    /// </returns>
    public static DbAsuNodeTemplate? Find(ICatalog catalog, string reference)
    {
        Guard.ThrowIf.Argument.IsNull(catalog);
        Guard.ThrowIf.Argument.IsNull(reference);

        // Only the complex table is searched, and Bring yields null when the record found is not a
        // DbAsuNodeTemplate.
        return CatalogRecords
            .Find(catalog, reference, CatalogTable.OfKind("complex"))
            .Bring<DbAsuNodeTemplate>();
    }

    /// <summary>
    /// A line naming the project template: its reference, name and
    /// naming.
    /// </summary>
    /// <param name="template">The project template.</param>
    /// <returns>The line, without trailing blanks.</returns>
    public static string Describe(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        // The casts pick DbName and DbNaming from the two base types; TrimEnd drops the trailing
        // blank left when the naming is empty.
        return $"{ComplexTable.RefOf(template)} {((DbKit)template).DbName} {((DbUtilitySet)template).DbNaming}".TrimEnd();
    }
}
