/*
 * Turns everything an IFC importer yields into one read-only graphic view by flattening each
 * entity's shell entities into a single list.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Services;

/// <summary>
/// Сервис импорта IFC
/// </summary>
[PublicAPI, Service]
public sealed class IfcImportService
{
    /// <inheritdoc cref="IIfcImportService.Import"/>
    public IGraphicView Import(IIfcImporter ifcImporter)
    {
        Guard.ThrowIf.Argument.IsNull(ifcImporter);

        // Entities are converted in the importer's order, and entities without triangulated
        // geometry add no shells.
        return new GraphicView(ifcImporter.Entities()
                                          .SelectMany(ifcImporter.ToShellEntities)
                                          .ToList()
                                          .AsReadOnly());
    }
}
