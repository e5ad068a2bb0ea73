using Prisarix.Acad;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="IScsTraceCutService" />
/// </summary>
public interface IScsTraceCutService
{
    /// <summary>
    /// Method MakeTraceCutNote
    /// </summary>
    void MakeTraceCutNote();

    /// <summary>
    /// Method UpdateCuts
    /// </summary>
    /// <param name="net">The net<see cref="IAcadNet"/></param>
    void UpdateCuts(IAcadNet net);

    /// <summary>
    /// Method ShowWizard
    /// </summary>
    void ShowWizard();

    /// <summary>
    /// Method MakeTraceCut
    /// </summary>
    /// <param name="note">The note<see cref="IScsTraceCutNote"/></param>
    /// <returns>The <see cref="ScsTraceCut"/></returns>
    ScsTraceCut MakeTraceCut(IScsTraceCutNote note);

    /// <summary>
    /// Method IsReversed
    /// </summary>
    /// <param name="cutNote">The cutNote<see cref="IScsTraceCutNote"/></param>
    /// <returns>The <see cref="bool"/></returns>
    bool IsReversed(IScsTraceCutNote cutNote);
}
