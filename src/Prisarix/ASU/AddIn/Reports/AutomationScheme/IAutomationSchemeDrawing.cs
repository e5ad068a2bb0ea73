using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Чертёж схемы автоматизации.
/// </summary>
public interface IAutomationSchemeDrawing
{
    /// <summary>
    /// Draws every collected document. Each document is one from IProjectAutomationScheme, which
    /// returns an immutable array.
    /// </summary>
    void Draw(ImmutableArray<AutomationSchemeDocument> documents);

    /// <summary>
    /// Чертит схему на листе.
    /// </summary>
    public bool DrawOn(int paperId, AutomationSchemeDocument document);

    /// <summary>
    /// Чертит схему на листе заново.
    /// </summary>
    public void DrawAnew(int paperId, AutomationSchemeDocument document);
}
