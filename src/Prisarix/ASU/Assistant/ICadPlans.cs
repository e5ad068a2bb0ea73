using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Drafting sheets of the CAD system.
/// </summary>
public interface ICadPlans
{
    /// <summary>
    /// Every drafting sheet of the model.
    /// </summary>
    /// <returns>The sheets; empty when the model holds none.</returns>
    ImmutableArray<PlanSheet> Sheets();

    /// <summary>
    /// The names of the signs of one type.
    /// </summary>
    /// <param name="signType">The sign type to read.</param>
    /// <returns>The names; empty when there are none.</returns>
    ImmutableArray<string> SignsOf(int signType);

    /// <summary>
    /// Whether a drafting sheet of the model is already called by the
    /// name.
    /// </summary>
    /// <param name="name">The sheet name to test.</param>
    /// <returns><c>true</c> when the sheet exists.</returns>
    bool IsSheetNameTaken(string name);

    /// <summary>
    /// Creates one drafting sheet of the model and returns the id of
    /// the created object.
    /// </summary>
    /// <param name="name">The sheet name.</param>
    /// <returns>The id of the created object.</returns>
    int? CreateSheet(string name);
}

/// <summary>
/// Hand-entered specification rows of a system element's document.
/// </summary>
public interface ISpecificationExtras
{
    /// <summary>
    /// Opens the specification document of a system element.
    /// </summary>
    /// <param name="model">The project model.</param>
    /// <param name="element">The system element whose document to open.</param>
    /// <returns>The document.</returns>
    SpecificationDocument DocumentOf(
        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model,
        Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement element);

    /// <summary>
    /// Reads the hand-entered specification rows of a document.
    /// </summary>
    /// <param name="document">The document to read.</param>
    /// <returns>The rows.</returns>
    ImmutableArray<ExtraEquipment> Read(SpecificationDocument document);

    /// <summary>
    /// Checks that the document can be changed.
    /// </summary>
    /// <param name="document">The document to check.</param>
    void EnsureWritable(SpecificationDocument document);

    /// <summary>
    /// Rewrites the hand-entered rows of the document.
    /// </summary>
    /// <param name="document">The document to rewrite.</param>
    /// <param name="items">The rows.</param>
    void Write(SpecificationDocument document, ImmutableArray<ExtraEquipment> items);
}
