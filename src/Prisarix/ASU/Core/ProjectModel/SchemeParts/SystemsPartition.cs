/*
 * Builds one scheme part for each top-level system. Each part pairs the elements under that root,
 * in the order ElementsUnder returns them, with the nodes placed in them.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.SchemeParts;

/// <summary>
/// Системная автоматизация: схема у каждой системы верхнего уровня.
/// </summary>
public sealed class SystemsPartition : ISchemePartition
{
    public ImmutableArray<SchemePart> PartsOf(AsuProjectModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        ProjectSystems systems = model.Systems;
        ImmutableArray<SchemePart>.Builder parts = ImmutableArray.CreateBuilder<SchemePart>();
        foreach (DbAsuSystemElement root in systems.Roots)
        {
            // Elements without nodes are dropped, since they have no subschemes to draw.
            ImmutableArray<PartElement> elements = [.. systems
                .ElementsUnder(root)
                .Select(element => new PartElement(element, model.Nodes.NodesOf(element)))
                .Where(element => !element.Nodes.IsEmpty)];

            // A root whose elements all lack nodes gets no part, and so no scheme.
            if (!elements.IsEmpty)
            {
                parts.Add(new SchemePart(SchemePartKey.Of(root), systems.TitleOf(root), elements));
            }
        }

        return parts.ToImmutable();
    }
}
