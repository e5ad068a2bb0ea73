/*
 * Immutable record that bundles a project name, its element views, a black-box view and optional
 * More text.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record ProjectView(string Project, ImmutableArray<ElementView> Elements, BlackBoxView BlackBox, string? More = null);
}
