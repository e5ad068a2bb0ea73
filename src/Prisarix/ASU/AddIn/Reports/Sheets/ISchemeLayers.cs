using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Формы узлов схемы на листе.
/// </summary>
public interface ISchemeLayers
{
    /// <summary>
    /// Ставит форму изделия.
    /// </summary>
    void PutPart(IAcadNode node, string kind);

    /// <summary>
    /// Ставит форму условного обозначения по типу знака.
    /// </summary>
    void PutSymbol(IAcadNode node, int? signType);
}
