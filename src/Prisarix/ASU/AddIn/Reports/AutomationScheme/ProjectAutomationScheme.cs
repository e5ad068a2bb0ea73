/*
 * Collects automation scheme documents from the project model and supplies the rectangle outline
 * used for device symbols. Each public collecting method runs inside the reader's Read call and
 * passes Documents a filter on scheme parts. Documents builds sections for each accepted
 * automation part and drops parts whose sections come out empty, so a matching part can still
 * yield no document.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.SchemeParts;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

[Component]
public sealed class ProjectAutomationScheme : IProjectAutomationScheme
{
    private readonly IAsuProjectReader _project;
    private readonly IAutomationSchemeSettings _settings;

    public ProjectAutomationScheme(IAsuProjectReader project, IAutomationSchemeSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

        _project = project;
        _settings = settings;
    }

    public System.Collections.Immutable.ImmutableArray<AutomationSchemeDocument> CollectAll()
    {
        // Every automation part is accepted; an empty array is passed as Read's second argument.
        return _project.Read(model => Documents(model, _ => true), System.Collections.Immutable.ImmutableArray<AutomationSchemeDocument>.Empty);
    }

    public System.Collections.Immutable.ImmutableArray<AutomationSchemeDocument> Collect(System.Collections.Immutable.ImmutableArray<int> nodeIds)
    {
        return _project.Read(
            model => Documents(model, part => nodeIds.Any(part.Draws)),
            System.Collections.Immutable.ImmutableArray<AutomationSchemeDocument>.Empty);
    }

    public AutomationSchemeDocument CollectOnPaper(int paperId)
    {
        return _project.Read(model =>
        {
            var scheme = model.Schemes.OfPaper(paperId);
            // Null when no scheme belongs to the paper, and also when the matching part produces
            // no sections.
            return scheme == null ? null : Documents(model, part => part.Key == SchemePartKey.Of(scheme)).FirstOrDefault();
        }, null);
    }

    private System.Collections.Immutable.ImmutableArray<AutomationSchemeDocument> Documents(
        AsuProjectModel model,
        System.Func<SchemePart, bool> takes)
    {
        return SchemePartitions.Automation.PartsOf(model).Where(takes)
            .Select(part => DocumentOf(part, AutomationSchemeContent.AutomationSchemeSections(model, part, _settings)))
            .Where(document => !document.Sections.IsEmpty)
            .ToImmutableArray();
    }

    private static AutomationSchemeDocument DocumentOf(SchemePart part, System.Collections.Immutable.ImmutableArray<SchemeSection> sections)
    {
        // The element list is derived from the same sections the document holds.
        return new AutomationSchemeDocument(part.Key, part.Title, sections) { Elements = ElementList.Of(sections) };
    }
}

internal sealed class RectangleOutline : IDeviceOutline
{
    public RectangleOutline(double halfWidth, double halfHeight)
    {
        HalfWidth = halfWidth;
        HalfHeight = halfHeight;
    }

    public double HalfWidth { get; }

    public double HalfHeight { get; }

    /// <summary>
    /// The lower edge is flat, so the reach is the same at every x and line breaks hang from the
    /// bottom side.
    /// </summary>
    public double ReachAt(double x)
    {
        return HalfHeight;
    }

    /// <summary>
    /// Draws the outline as four segments running round from the bottom-left corner back to it,
    /// with no circles or labels.
    /// </summary>
    public Sheets.SheetPicture At(Prisarix.Utils.Point3d.Point3d center)
    {
        var bottomLeft = new Prisarix.Utils.Point3d.Point3d(center.X - HalfWidth, center.Y - HalfHeight, 0);
        var bottomRight = new Prisarix.Utils.Point3d.Point3d(center.X + HalfWidth, center.Y - HalfHeight, 0);
        var topRight = new Prisarix.Utils.Point3d.Point3d(center.X + HalfWidth, center.Y + HalfHeight, 0);
        var topLeft = new Prisarix.Utils.Point3d.Point3d(center.X - HalfWidth, center.Y + HalfHeight, 0);

        return new Sheets.SheetPicture(
            System.Collections.Immutable.ImmutableArray.Create(
                new Sheets.SchemeSegment(bottomLeft, bottomRight),
                new Sheets.SchemeSegment(bottomRight, topRight),
                new Sheets.SchemeSegment(topRight, topLeft),
                new Sheets.SchemeSegment(topLeft, bottomLeft)),
            System.Collections.Immutable.ImmutableArray<Sheets.SchemeCircle>.Empty,
            System.Collections.Immutable.ImmutableArray<Sheets.SchemeLabel>.Empty);
    }
}
