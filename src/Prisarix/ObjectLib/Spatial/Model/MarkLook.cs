using System.Collections.Immutable;
using System.Globalization;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// A mark tile.
/// </summary>
/// <param name="Label">What you read to find it.</param>
/// <param name="Group">
/// Marks that share a non-empty group share a sign and must be layed out together.
/// Empty means the mark stands alone.
/// </param>
public sealed record MarkLook(string Label, string Group = "") : PlaceLook
{
    /// <summary>
    /// Starts empty so a mark whose sign was never chosen reads as an empty sign, not null; the
    /// init guard only runs when a value is set.
    /// </summary>
    private readonly string _sign = string.Empty;

    /// <summary>The sign chosen for this mark; never null.</summary>
    public string Sign
    {
        get => _sign;
        init
        {
            // Keeps the property's never-null promise, including for copies made with a with
            // expression.
            Guard.ThrowIf.Argument.IsNull(value);
            _sign = value;
        }
    }

    /// <summary>
    /// The sign type. The canon writes it as a culture-invariant decimal number.
    /// </summary>
    public int? SignType { get; init; }

    /// <summary>
    /// The real-world size of the sign board. <c>null</c> = unknown.
    /// </summary>
    public SignSize? Size { get; init; }

    /// <inheritdoc cref="LinesOf(string?,string?)"/>
    public ImmutableArray<string> Lines => LinesOf(Label, Group);

    /// <summary>
    /// Canon folds in the sign fields so that choosing a sign moves the canon, not just
    /// the pixels. Without that the display never sees the assignment.
    /// </summary>
    public override string Canon => Size is { } size
        ? $"sign|{Group}|{Label}|{Sign}|{SignType?.ToString(CultureInfo.InvariantCulture)}|{Canonical.Number(size.Width)}|{Canonical.Number(size.Depth)}"
        : $"sign|{Group}|{Label}|{Sign}|{SignType?.ToString(CultureInfo.InvariantCulture)}";

    /// <summary>The sign options for one mark: its own, plus its group's all at once if it has one.</summary>
    public static ImmutableArray<string> LinesOf(string? label, string? group)
    {
        // Checked before the group's Length is read below.
        Guard.ThrowIf.Argument.IsNull(label);
        Guard.ThrowIf.Argument.IsNull(group);

        // A label "A3" with group "" gives ["A3"]; with group "Hall B" it gives ["A3", "Hall B"].
        return group.Length == 0 ? ImmutableArray.Create(label) : ImmutableArray.Create(label, group);
    }

    /// <inheritdoc cref="PlaceLook.WithSign"/>
    public override PlaceLook WithSign(string sign, int? signType)
    {
        Guard.ThrowIf.Argument.IsNull(sign);

        // The copy keeps Label, Group and Size, and the Sign setter checks the new value again.
        return this with { Sign = sign, SignType = signType };
    }

    /// <inheritdoc cref="PlaceLook.Accept"/>
    public override T Accept<T>(IPlaceLookVisitor<T> visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        return visitor.Mark(this);
    }
}
