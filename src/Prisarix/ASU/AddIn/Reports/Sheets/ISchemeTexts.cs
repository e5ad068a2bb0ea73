using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Текст условного обозначения по стилям чертежа.
/// </summary>
public interface ISchemeTexts
{
    /// <summary>
    /// Текст по стилю чертежа.
    /// </summary>
    SheetText TextOf(string styleName);

    /// <summary>
    /// Записывает надписи условного обозначения по стилям чертежа.
    /// </summary>
    void Write(AcadComplex node, SchemeLabel label, Point3d origin);
}
