using System;

namespace Prisarix.RectangularAreaCalculator
{
    /// <summary>
    /// A point or a direction of the contour plane, in the units of the contour.
    /// </summary>
    internal readonly struct Vector2D
    {
        /// <summary>
        /// Two directions whose unit vectors have a cross product up to this value lie on one line.
        /// </summary>
        private const double ParallelTolerance = 1e-3;

        /// <summary>
        /// Coordinates closer than this compare as equal under == and !=.
        /// </summary>
        private const double EqualityTolerance = 1e-9;

        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        /// <summary>
        /// The Euclidean length.
        /// </summary>
        public double Norm()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// True when both directions are non-zero and lie on one line, pointing the same way or
        /// opposite ways: a rectangle aligned with one is aligned with the other.
        /// </summary>
        public bool IsSimilar(Vector2D other)
        {
            var norm = Norm();
            var otherNorm = other.Norm();
            if (norm == 0 || otherNorm == 0)
            {
                return false;
            }

            var cross = (X * other.Y - Y * other.X) / (norm * otherNorm);
            return Math.Abs(cross) <= ParallelTolerance;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2D other && this == other;
        }

        /// <summary>
        /// Hash uses exact coordinates while equality is tolerance based.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (X.GetHashCode() * 397) ^ Y.GetHashCode();
            }
        }

        public static bool operator ==(Vector2D a, Vector2D b)
        {
            return Math.Abs(a.X - b.X) <= EqualityTolerance && Math.Abs(a.Y - b.Y) <= EqualityTolerance;
        }

        public static bool operator !=(Vector2D a, Vector2D b)
        {
            return !(a == b);
        }

        public static Vector2D operator -(Vector2D a)
        {
            return new Vector2D(-a.X, -a.Y);
        }

        public static Vector2D operator +(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2D operator -(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2D operator *(Vector2D a, double k)
        {
            return new Vector2D(a.X * k, a.Y * k);
        }

        public static Vector2D operator /(Vector2D a, double k)
        {
            return new Vector2D(a.X / k, a.Y / k);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({X};{Y})");
        }
    }
}
