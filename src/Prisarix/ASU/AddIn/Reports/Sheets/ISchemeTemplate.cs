using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Шаблон схемы.
/// </summary>
public interface ISchemeTemplate
{
    /// <summary>
    /// Записывает надписи условного обозначения.
    /// </summary>
    void Write(AcadComplex node, SchemeLabel label, Point3d origin);

    /// <summary>
    /// Ставит форму изделия.
    /// </summary>
    void PutPart(IAcadNode node, string kind);

    /// <summary>
    /// Ставит условное обозначение устройства.
    /// </summary>
    void PutSymbol(IAcadNode node, int? signType);

    /// <summary>
    /// Ставит формат листа по штампу.
    /// </summary>
    AcadBlockObject PutFrame(IAcadNet net, Point3d corner, SheetStamp stamp, AcadBlockObject replaced);
}
