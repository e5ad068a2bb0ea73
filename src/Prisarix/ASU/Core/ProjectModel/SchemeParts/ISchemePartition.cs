using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.SchemeParts;

/// <summary>
/// A way of cutting the project into the parts that schemes are drawn for.
/// </summary>
public interface ISchemePartition
{
    /// <summary>The parts of the project <paramref name="model"/>, in the order their schemes come.</summary>
    ImmutableArray<SchemePart> PartsOf(AsuProjectModel model);
}
