/*
 * Turns a project's system tree into a matching tree of division scheme blocks. The public
 * extension starts at the system roots and hands them to a private recursive builder. Each block
 * holds the element's full number, its title, the display texts of the element's nodes and the
 * blocks built from its child elements.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

public static class DivisionSchemeContent
{
    public static ImmutableArray<DivisionSchemeBlock> DivisionSchemeBlocks(this AsuProjectModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        // Only the roots are passed in, so deeper elements appear nested inside their parents'
        // blocks rather than at the top level.
        return BlocksOf(model, model.Systems.Roots);
    }
    /// <summary>
    /// Recurses down system children; depth equals the system tree depth, and a cyclic tree would
    /// not end.
    /// </summary>
    private static ImmutableArray<DivisionSchemeBlock> BlocksOf(AsuProjectModel model, ImmutableArray<DbAsuSystemElement> elements)
        => [.. elements.Select(element =>
            new DivisionSchemeBlock(model.Systems.FullNumber(element),
                                    element.Title,
                                    [.. model.Nodes.NodesOf(element).Select(node => node.DisplayText())],
                                    BlocksOf(model, model.Systems.ChildrenOf(element))))];
}
