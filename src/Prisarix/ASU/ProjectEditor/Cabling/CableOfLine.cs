using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Кабель, лежащий в линии: отрезок и номер, под которым кабель
/// значится в обозначении линии.
/// </summary>
/// <param name="Line">Линия.</param>
/// <param name="Index">Номер кабеля по порядку в линии, с нуля.</param>
public sealed record CableOfLine(CableLine Line, int Index)
{
    /// <summary>
    /// Отрезок.
    /// </summary>
    public CableSpan Span => Line.Spans[Index];

    /// <summary>
    /// Номер кабеля в обозначении линии.
    /// </summary>
    public string Number => Line.NumberOf(Index);
}
