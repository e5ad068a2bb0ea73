/*
 * Immutable tree node for a division scheme, holding a designation, a title, a list of node
 * strings and child blocks of the same type. The constructor rejects null strings and stores both
 * arrays exactly as passed in.
 */
using Prisarix.Common.Guard;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

public sealed class DivisionSchemeBlock
{
    public DivisionSchemeBlock(string designation,
                               string title,
                               ImmutableArray<string> nodes,
                               ImmutableArray<DivisionSchemeBlock> children)
    {
        Guard.ThrowIf.Argument.IsNull(designation, nameof(designation));
        Guard.ThrowIf.Argument.IsNull(title, nameof(title));
        Designation = designation;
        Title = title;
        Nodes = nodes;
        Children = children;
    }
    public string Designation { get; }
    public string Title { get; }
    public ImmutableArray<string> Nodes { get; }
    public ImmutableArray<DivisionSchemeBlock> Children { get; }
}
