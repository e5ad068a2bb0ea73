using System;
using Prisarix.Extensions;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Методы-расширения для <see cref="DbOpening" />
/// </summary>
public static class DbOpeningExtensions
{
    /// <summary>
    /// Возвращает признак отверстия больших размеров
    /// </summary>
    /// <param name="opening">Отверстие</param>
    /// <param name="size">значения</param>
    /// <returns>
    /// В случае круглого отверстия, возвращает <c>true</c>, если диаметр больше или равен переданному значению, иначе - <c>false</c>;
    /// В случае прямоугольного отверстия, возвращает <c>true</c>, если ширина и высота больше или равны переданному значению, иначе - <c>false</c>
    /// </returns>
    public static bool IsLarge(this DbOpening opening, double size)
    {
        // Throws on a null opening before the form is read.
        Guard.ThrowIf.Argument.IsNull(opening, nameof(opening));

        // For a rectangle both sides must reach the size: Width 600 and Height 400 against a size
        // of 500 gives false. Depth and Length are ignored.
        return opening.Form switch
        {
            OpeningForm.Circle => opening.Diameter.GreaterOrEqual(size),
            OpeningForm.Rectangle => opening.Width.GreaterOrEqual(size) && opening.Height.GreaterOrEqual(size),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
