using Prisarix.Data;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <inheritdoc />
public sealed class AsuDbSerializer : DataBaseSerializer
{
    /// <inheritdoc />
    public AsuDbSerializer() : base(typeof(AsuDbDocument)) { }
}
