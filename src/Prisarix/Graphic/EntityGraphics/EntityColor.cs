/*
 * Holds an entity colour as a packed integer plus a flag saying the colour comes from the layer.
 * Constructors pack byte or fractional channels through CwColor with alpha passed first, and
 * equality and hashing both use the flag and the packed value together, so equal colours also
 * match as dictionary or set keys.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Graphic.EntityGraphics;

[Serializable]
public sealed class EntityColor : IEquatable<EntityColor>
{
    /// <summary>
    /// Parameterless instances are by-layer and carry opaque black (alpha 255, zero channels) as
    /// the stored value.
    /// </summary>
    public EntityColor()
    {
        IsByLayer = true;
        Rgba = CwColor.ConvertByteToInt(255, 0, 0, 0);
    }

    /// <summary>
    /// Stores rgba as already packed; no conversion is done.
    /// </summary>
    public EntityColor(int rgba, bool isByLayer)
    {
        IsByLayer = isByLayer;
        Rgba = rgba;
    }

    public EntityColor(byte r, byte g, byte b)
    {
        IsByLayer = false;
        Rgba = CwColor.ConvertByteToInt(255, r, g, b);
    }

    public EntityColor(byte r, byte g, byte b, byte a)
    {
        IsByLayer = false;
        Rgba = CwColor.ConvertByteToInt(a, r, g, b);
    }

    public EntityColor(float r, float g, float b, float a = 1.0f)
    {
        IsByLayer = false;
        Rgba = CwColor.ConvertDoubleToInt(a, r, g, b);
    }

    public EntityColor(double r, double g, double b, double a = 1.0f)
    {
        IsByLayer = false;
        Rgba = CwColor.ConvertDoubleToInt(a, r, g, b);
    }

    public bool IsByLayer { get; set; }
    public int Rgba { get; set; }

    /// <summary>
    /// Decodes Rgba on each read, so changes to Rgba show at once.
    /// </summary>
    public CwColor Color => CwColor.ConvertIntToColor(Rgba);

    public EntityColor GetCopy()
    {
        return new EntityColor { IsByLayer = IsByLayer, Rgba = Rgba };
    }

    public bool Equals(EntityColor other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return IsByLayer == other.IsByLayer && Rgba == other.Rgba;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is EntityColor color && Equals(color);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            return (IsByLayer.GetHashCode() * 397) ^ Rgba;
        }
    }
}
