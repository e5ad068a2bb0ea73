/*
 * Gathers the project name, folder, product, document list and catalog bases into one view.
 * Documents keep their project order, and bases keep the catalog's order.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE.AiTools.Tools;

public static class GetProjectTool
{
    public static ProjectView Run(ProjectContext context)
    {
        ArgumentNullException.ThrowIfNull(context);

        var project = context.Project;

        // The capacity equals the document count, so the builder never regrows.
        var documentsBuilder = ImmutableArray.CreateBuilder<DocumentView>(project.Documents.Count);

        foreach (IDocument document in project.Documents)
        {
            documentsBuilder.Add(new DocumentView(document.Text, document.DocType.Text));
        }

        var bases = context.Catalog.Bases
            .Select(static (ICatalogBase database) => new BaseView(database.Name, database.Title))
            .ToImmutableArray();

        return new ProjectView(
            project.Name,
            Path.GetDirectoryName(project.Path) ?? string.Empty,
            context.Product,
            documentsBuilder.ToImmutable(),
            bases);
    }
}
