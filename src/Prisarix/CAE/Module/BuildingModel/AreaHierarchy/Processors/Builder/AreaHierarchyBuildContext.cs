namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

using Diagnostics;

using global::Evos.Api.Model.Output;

using Models;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Контекст сборки иерархии помещений и пересечений, используемый во всех процессорах.
/// </summary>
internal sealed class AreaHierarchyBuildContext
{
    /// <summary>
    /// Диагностика процесса сборки.
    /// </summary>
    private readonly List<OperationOutputEntry> _diagnostics;

    /// <summary>
    /// Узлы построенной иерархии.
    /// </summary>
    private readonly List<AreaHierarchyNode> _nodes = [];

    /// <summary>
    /// Словарь для поиска узлов по исходному контуру помещения.
    /// </summary>
    public Dictionary<ILocalCoordinateSystemContour, AreaHierarchyNode> NodesByContour { get; }
        = new Dictionary<ILocalCoordinateSystemContour, AreaHierarchyNode>();

    /// <summary>
    /// Словарь родителей для каждого узла (кроме корневых).
    /// </summary>
    public Dictionary<AreaHierarchyNode, AreaHierarchyNode> ParentByChild { get; } =
        new Dictionary<AreaHierarchyNode, AreaHierarchyNode>();

    /// <summary>
    /// Множество узлов с критическими ошибками, помеченных как неактивные.
    /// </summary>
    public HashSet<AreaHierarchyNode> InvalidNodes { get; } = [];

    /// <summary>
    /// Инициализирует контекст построения иерархии.
    /// </summary>
    /// <param name="allContours">Полный набор контуров помещений.</param>
    /// <param name="diagnostics">Коллекция диагностических сообщений.</param>
    /// <param name="nestedContoursByContour">Словарь вложений/пересечений между контурами.</param>
    public AreaHierarchyBuildContext(IReadOnlyList<ILocalCoordinateSystemContour> allContours,
                                     List<OperationOutputEntry> diagnostics,
                                     ContourNesting nestedContoursByContour)
    {
        // All three inputs are required. An empty outline list is accepted and simply yields no
        // nodes.
        Guard.ThrowIf.Argument.IsNull(allContours);
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        Guard.ThrowIf.Argument.IsNull(nestedContoursByContour);

        // The outline list and the nesting are kept by reference. Changes the caller makes to them
        // later are seen by every processor using this context.
        AllContours = allContours;
        // The diagnostics list is shared with the caller and is where all messages of the build
        // end up.
        _diagnostics = diagnostics;
        NestedContoursByContour = nestedContoursByContour;
    }

    /// <summary>
    /// Общий набор контуров помещений.
    /// </summary>
    public IReadOnlyList<ILocalCoordinateSystemContour> AllContours { get; }

    /// <summary>
    /// Словарь всех вложенных контуров для каждого исходного.
    /// </summary>
    public ContourNesting NestedContoursByContour { get; }

    /// <summary>
    /// Все построенные узлы иерархии.
    /// </summary>
    public IReadOnlyList<AreaHierarchyNode> Nodes => _nodes;

    /// <summary>
    /// Добавляет новый узел иерархии.
    /// </summary>
    /// <param name="node">Узел иерархии.</param>
    public void AddNode(AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // Nodes are kept in the order they are added, and the same node can be added twice.
        // NodesByContour, ParentByChild and InvalidNodes are not updated here and must be kept in
        // step by the processors.
        _nodes.Add(node);
    }

    /// <summary>
    /// Добавляет диагностическое сообщение с уровнем предупреждения.
    /// </summary>
    /// <param name="message">Текст предупреждения.</param>
    /// <param name="relatedContours">Контуры, связанные с сообщением (если есть).</param>
    public void AddWarning(string message, IEnumerable<ILocalCoordinateSystemContour> relatedContours = null)
    {
        // An empty or null message is rejected before anything is reported.
        Guard.ThrowIf.Argument.IsNullOrEmpty(message);

        AddDiagnostic(OutputLevel.Warning, message, relatedContours);
    }

    /// <summary>
    /// Добавляет диагностическое сообщение с уровнем ошибки.
    /// </summary>
    /// <param name="message">Текст ошибки.</param>
    /// <param name="relatedContours">Контуры, связанные с сообщением (если есть).</param>
    public void AddError(string message, IEnumerable<ILocalCoordinateSystemContour> relatedContours = null)
    {
        // An empty or null message is rejected before anything is reported.
        Guard.ThrowIf.Argument.IsNullOrEmpty(message);

        AddDiagnostic(OutputLevel.Error, message, relatedContours);
    }

    /// <summary>
    /// Формирует диагностическое сообщение указанного уровня.
    /// </summary>
    /// <param name="level">Уровень сообщения.</param>
    /// <param name="message">Текст сообщения.</param>
    /// <param name="relatedContours">Контуры, связанные с сообщением.</param>
    private void AddDiagnostic(OutputLevel level,
                               string message,
                               IEnumerable<ILocalCoordinateSystemContour> relatedContours)
    {
        // Each related outline is cast to IAcadObject to take its AcId, so every outline passed
        // here must also be an IAcadObject or the cast throws. A null outline list gives a null id
        // list, meaning the message points at no outline.
        var payload = new AreaHierarchyDiagnosticPayload(
            typeof(AreaHierarchyBuildContext),
            message,
            relatedContours?.Select(contour => ((IAcadObject)contour).AcId));

        // Messages go into the list handed in by the caller, not a copy, so the caller sees every
        // warning and error as it is reported, in report order.
        _diagnostics.Report(payload, level);
    }
}
