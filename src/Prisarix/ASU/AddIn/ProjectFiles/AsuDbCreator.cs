using Prisarix.Data;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <inheritdoc />
public sealed class AsuDbCreator : DataBaseCreator
{
    /// <inheritdoc />
    public AsuDbCreator() : base(typeof(AsuDbDocument)) { }
}
