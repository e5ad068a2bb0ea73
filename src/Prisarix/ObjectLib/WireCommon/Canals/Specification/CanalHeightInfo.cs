/*
 * Key for grouping canals by height. Two keys are equal when their up heights and their down
 * heights are equal as doubles, and the hash combines both values, so equal keys hash alike in a
 * dictionary.
 */
using System;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

internal sealed class CanalHeightInfo : IEquatable<CanalHeightInfo>
{
    public CanalHeightInfo(double upHeight, double downHeight)
    {
        UpHeight = upHeight;
        DownHeight = downHeight;
    }

    public double UpHeight { get; }
    public double DownHeight { get; }

    public bool Equals(CanalHeightInfo other)
    {
        if (other is null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        return UpHeight.Equals(other.UpHeight)
               && DownHeight.Equals(other.DownHeight);
    }

    public override bool Equals(object obj)
    {
        return ReferenceEquals(this,obj)
               || obj is CanalHeightInfo info && Equals(info);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Multiplying by 397 before the XOR means a swapped pair such as (1, 2) and (2, 1)
            // usually gets a different hash.
            return (UpHeight.GetHashCode() * 397) ^ DownHeight.GetHashCode();
        }
    }
}
