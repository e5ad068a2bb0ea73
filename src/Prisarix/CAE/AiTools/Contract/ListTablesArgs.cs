/*
 * Holds one optional Words string, which is null when the caller omits it.
 */
namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record ListTablesArgs(string? Words = null);
}
