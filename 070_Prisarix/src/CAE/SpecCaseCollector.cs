#nullable disable
namespace Prisarix.CAE
{
    /// <summary>
    /// Marker type with no members of its own.
    /// </summary>
    public sealed class SpecCaseCollector : IExtraObjectCollector
    {
    }
}
