using Prisarix.Acad;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="IWcPostObject" />
/// </summary>
public interface IWcPostObject: IAcadObject
{
    /// <summary>
    /// This is get-only, so the name cannot be set through this interface.
    /// </summary>
    string PostName { get; }
}
