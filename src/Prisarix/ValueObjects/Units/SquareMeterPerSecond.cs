/*
 * Read-only square meters per second, returned for example by
 * KinematicalViscosity.GetValueInM2PerS.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct SquareMeterPerSecond
    {
        internal SquareMeterPerSecond(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
