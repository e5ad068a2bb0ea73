/*
 * Compares EntityColor values through their own Equals, treating two nulls as equal and a null as
 * unequal to any instance, and hashes from both the packed value and the by-layer flag.
 */
using System.Collections.Generic;

namespace Prisarix.Graphic.EntityGraphics;

public sealed class EntityColorEqualityComparer : IEqualityComparer<EntityColor>
{
    public bool Equals(EntityColor x, EntityColor y)
    {
        if (x == null || y == null)
        {
            return x == y;
        }

        return x.Equals(y);
    }

    public int GetHashCode(EntityColor obj)
    {
        return obj.Rgba.GetHashCode() * obj.IsByLayer.GetHashCode();
    }
}
