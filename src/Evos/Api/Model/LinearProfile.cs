using System;
using Prisarix.Common.ValueObjects.Common;

namespace Evos.Api.Model;

/// <summary>
/// The cross-section of a linear product: a rectangle or a circle.
/// </summary>
public sealed class LinearProfile
{
    private LinearProfile(LinearProfileKind kind, Length width, Length height)
    {
        Kind = kind;
        Width = width;
        Height = height;
    }

    /// <summary> A rectangle of <paramref name="width"/> by <paramref name="height"/>. </summary>
    public static LinearProfile Rectangle(Length width, Length height) =>
        new LinearProfile(LinearProfileKind.Rectangle, width ?? throw new ArgumentNullException(nameof(width)), height ?? throw new ArgumentNullException(nameof(height)));

    /// <summary> A circle of <paramref name="diameter"/>. </summary>
    public static LinearProfile Circle(Length diameter) =>
        new LinearProfile(LinearProfileKind.Circle, diameter ?? throw new ArgumentNullException(nameof(diameter)), diameter);

    /// <summary> The shape of the section. </summary>
    public LinearProfileKind Kind { get; }

    /// <summary> The width of the section (the diameter of a circle). </summary>
    public Length Width { get; }

    /// <summary> The height of the section (the diameter of a circle). </summary>
    public Length Height { get; }

    /// <inheritdoc/>
    public override string ToString() => Kind == LinearProfileKind.Circle ? $"Ø{Width}" : $"{Width} x {Height}";
}

/// <summary>
/// The shape of the section of a linear product.
/// </summary>
public enum LinearProfileKind
{
    /// <summary> A rectangle. </summary>
    Rectangle,

    /// <summary> A circle. </summary>
    Circle,
}
