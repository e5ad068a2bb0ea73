namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Помещение: замкнутый контур пола, поставленный на уровень пола с указанной высотой.
/// </summary>
public sealed record RoomBody(RoomContour Contour, double Height) : PlaceBody(BodyAnchor.Bottom)
{
    /// <summary>
    /// Контур пола.
    /// </summary>
    public RoomContour Contour { get; init; } = Contour;

    /// <summary>
    /// Высота помещения.
    /// </summary>
    public double Height { get; init; } = Height;

    /// <summary>
    /// Каноническое представление: метка помещения, высота и текст контура.
    /// </summary>
    public override string Canon =>
        "room|" + Canonical.Number(Height) + "|" + Contour.Text;

    /// <summary>
    /// Double dispatch: each body type calls its own visitor member, so callers can branch on the
    /// body type without type checks.
    /// </summary>
    public override T Accept<T>(IPlaceBodyVisitor<T> visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        // Passes this room itself, with its contour and height, to the visitor's Room member.
        return visitor.Room(this);
    }
}
