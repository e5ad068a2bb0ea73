using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Import;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Документы проекта, которые строит редактор.
/// </summary>
public interface IProjectDocuments
{
    /// <summary>
    /// Строит схему распределения элементов по системе.
    /// </summary>
    void DrawDivisionScheme();

    /// <summary>
    /// Строит структурную схему.
    /// </summary>
    void DrawStructuralScheme();

    /// <summary>
    /// Строит схему автоматизации.
    /// </summary>
    void DrawAutomationScheme();

    /// <summary>
    /// Строит схему автоматизации указанных узлов.
    /// </summary>
    void DrawAutomationSchemeOf(ImmutableArray<int> nodeIds);

    /// <summary>
    /// Читает помещения строительной модели.
    /// </summary>
    SourceBuilding ReadIfcRooms();
}
