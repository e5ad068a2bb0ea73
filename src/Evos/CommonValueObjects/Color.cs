using System;

namespace Evos.CommonValueObjects;

/// <summary>
/// A colour of the exchange model: sRGB components with alpha, or the colour of the layer.
/// </summary>
public sealed class Color : IEquatable<Color>
{
    private Color(byte red, byte green, byte blue, byte alpha, bool isByLayer)
    {
        Red = red;
        Green = green;
        Blue = blue;
        Alpha = alpha;
        IsByLayer = isByLayer;
    }

    /// <summary>
    /// A colour of sRGB components; <paramref name="isByLayer"/> marks a colour taken from the layer.
    /// </summary>
    public static Color FromSRgb(byte red, byte green, byte blue, byte alpha, bool isByLayer) =>
        new Color(red, green, blue, alpha, isByLayer);

    /// <summary> The red component. </summary>
    public byte Red { get; }

    /// <summary> The green component. </summary>
    public byte Green { get; }

    /// <summary> The blue component. </summary>
    public byte Blue { get; }

    /// <summary> The opacity (255 is opaque). </summary>
    public byte Alpha { get; }

    /// <summary> True when the colour is the colour of the layer. </summary>
    public bool IsByLayer { get; }

    /// <inheritdoc/>
    public bool Equals(Color? other) =>
        other is not null && Red == other.Red && Green == other.Green && Blue == other.Blue && Alpha == other.Alpha && IsByLayer == other.IsByLayer;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as Color);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Red, Green, Blue, Alpha, IsByLayer);

    /// <inheritdoc/>
    public override string ToString() => IsByLayer ? "ByLayer" : $"#{Alpha:X2}{Red:X2}{Green:X2}{Blue:X2}";
}
