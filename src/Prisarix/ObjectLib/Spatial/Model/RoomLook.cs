/*
 * Describes how a room looks as a place look, using its number, name and contour. Lines supplies
 * the plan labels, Canon combines all three parts into one pipe-separated key, and Accept
 * dispatches to the visitor's Room method.
 */
using Guard;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Внешний вид помещения.
/// </summary>
public sealed record RoomLook(string Number, string Name, RoomContour Contour) : PlaceLook()
{
    /// <summary>
    /// Текстовые подписи плана.
    /// </summary>
    public ImmutableArray<string> Lines
    {
        get
        {
            var builder = ImmutableArray.CreateBuilder<string>(2);
            // Empty parts are skipped, so Lines holds zero to two entries. For example, an empty
            // Number with the Name "Hall" gives just "Hall".
            if (Number.Length > 0)
            {
                builder.Add(Number);
            }
            if (Name.Length > 0)
            {
                builder.Add(Name);
            }

            return builder.ToImmutable();
        }
    }

    /// <inheritdoc/>
    public override string Canon => $"room|{Number}|{Name}|{Contour.Text}";

    /// <inheritdoc/>
    public override T Accept<T>(IPlaceLookVisitor<T> visitor)
    {
        ThrowIf.Argument.IsNull(visitor, nameof(visitor));
        return visitor.Room(this);
    }
}
