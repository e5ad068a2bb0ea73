/*
 * Pairs an integer Errors count with an immutable array of CheckView results.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record RunChecksView(int Errors, ImmutableArray<CheckView> Checks);
}
