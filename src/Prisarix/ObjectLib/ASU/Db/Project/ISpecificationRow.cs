namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A project row that the specification counts unless it is excluded.
/// </summary>
public interface ISpecificationRow
{
    /// <summary>
    /// Whether the row is left out of the specification.
    /// </summary>
    bool ExcludedFromSpecification { get; set; }
}
