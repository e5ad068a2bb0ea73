using System;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal static class IntersectionTester {
    
    /// <summary>
    /// Relative threshold: lines are treated as parallel when |det| &lt; 0.0002 * |A| * |B|, i.e.
    /// the sine of the angle between them is below about 0.0002.
    /// </summary>
    private const float DetRelativeEpsilon = 0.0002f;
    // Порог для знаменателя (относительный)
    private const float DetRelativeEpsilonSq = DetRelativeEpsilon * DetRelativeEpsilon;
    // SpatialEpsilonSq = 0.00001 * 0.00001
    private const float SpatialEpsilonSq = 1e-10f; 
    // (1e-6)^2: the part of the coordinates' magnitude two float evaluations of one point may differ by
    private const float SpatialRelativeEpsilonSq = 1e-12f;

    // Диапазоны параметров
    private const float StartParamMinusEpsilon = -0.01f;
    private const float EndParamPlusEpsilon = 1.01f;

    #region Scalar

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool TryIntersect(in EdgeDecomposed a, in EdgeDecomposed b, out float tA, out float tB) {
        // det is the 2D cross product of the two direction vectors; zero means parallel or
        // degenerate edges.
        var det = a.dx * b.dy - a.dy * b.dx;

        // Относительной точности: det^2 < eps^2 * |A|^2 * |B|^2
        // Это эквивалентно: det < eps * len(A) * len(B)
        var dLenSq = a.dx * a.dx + a.dy * a.dy;
        var bLenSq = b.dx * b.dx + b.dy * b.dy;

        // Squared comparison avoids square roots; a zero-length edge makes the right side zero,
        // and then det is zero too, so it is rejected here before the division.
        if (det * det <= DetRelativeEpsilonSq * dLenSq * bLenSq) {
            tA = 0; tB = 0;
            return false;
        }

        var dx0 = b.x0 - a.x0;
        var dy0 = b.y0 - a.y0;

        // Solving a.p0 + tA*a.d = b.p0 + tB*b.d by Cramer's rule; both parameters share the same
        // det.
        tA = (dx0 * b.dy - dy0 * b.dx) / det;
        tB = (dx0 * a.dy - dy0 * a.dx) / det;

        // The parameters are re-evaluated on both edges to reject solutions where float error
        // leaves the two computed points further apart than 1e-5.
        return PassesSpatialValidation(in a, in b, tA, tB);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool PassesSpatialValidation(in EdgeDecomposed a, in EdgeDecomposed b, float tA, float tB) {
        float px = a.x0 + tA * a.dx;
        float py = a.y0 + tA * a.dy;
            
        float qx = b.x0 + tB * b.dx;
        float qy = b.y0 + tB * b.dy;
            
        // Точки пересечения на обоих рёбрах должны совпадать с точностью до SpatialEpsilon
        float dX = px - qx;
        float dY = py - qy;
        // Written as a negated greater-than so a NaN distance counts as a pass rather than a
        // rejection.
        // A float holds about seven digits, so on long edges or far from the origin the two
        // evaluations differ by a few units in the last place of the largest term; the allowance
        // grows with that magnitude (1e-6 of it, about 8 ulps) and never drops below 1e-5.
        float magnitude = Math.Max(Math.Max(Math.Abs(px), Math.Abs(py)),
                                   Math.Max(Math.Abs(a.dx) + Math.Abs(a.dy), Math.Abs(b.dx) + Math.Abs(b.dy)));
        float allowanceSq = Math.Max(SpatialEpsilonSq, magnitude * magnitude * SpatialRelativeEpsilonSq);
        return !(dX * dX + dY * dY > allowanceSq);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool TryIntersectAndCheckParams(in EdgeDecomposed a, in EdgeDecomposed b, out float paramOnA, out float paramOnB) {
        // Parameters may lie slightly outside [0, 1], down to -0.01 and up to 1.01, so hits at
        // shared endpoints are not lost to rounding.
        return TryIntersect(in a, in b, out paramOnA, out paramOnB) && AreValidSplittingParams(paramOnA, paramOnB);
    }

    #endregion

    #region SIMD

    private static readonly Vector<float> DetRelativeEpsilonSqSimd = new(DetRelativeEpsilonSq);

    internal readonly record struct SimdIntersectionResult(Vector<float> ParamsA, Vector<float> ParamsB, Vector<int> HasValidIntersection);
    
    internal readonly record struct EdgeDecomposed(float x0, float y0, float dx, float dy);

    internal readonly record struct EdgeDecomposedSIMD(Vector<float> x0, Vector<float> y0, Vector<float> dx, Vector<float> dy);

    /// <summary>
    /// Tests one edge against Vector&lt;float&gt;.Count edges at once; unlike the scalar path it
    /// does not run the spatial validation.
    /// </summary>
    internal static SimdIntersectionResult IntersectSIMD(in EdgeDecomposed a, in EdgeDecomposedSIMD b) {
        // Broadcast вектора A
        var ax = new Vector<float>(a.dx);
        var ay = new Vector<float>(a.dy);
        var x0 = new Vector<float>(a.x0);
        var y0 = new Vector<float>(a.y0);

        // Вектор расстояния между точками (v)
        var dx0 = b.x0 - x0;
        var dy0 = b.y0 - y0;

         // Знаменатель
        var det = ax * b.dy - ay * b.dx; 

        // Относительная точность
        var d1Len2 = new Vector<float>(a.dx * a.dx + a.dy * a.dy);
        var d2Len2 = b.dx * b.dx + b.dy * b.dy;
        var detAbsSq = DetRelativeEpsilonSqSimd * d1Len2 * d2Len2;
        var isDetNonZeroMask = Vector.GreaterThanOrEqual(det * det, detAbsSq);

        // Решаем 2D уравнение P = A_start + t*A_dir = B_start + u*B_dir
        var paramsA = (dx0 * b.dy - dy0 * b.dx) / det;  // Lerp parameters on A
        var paramsB = (dx0 * ay - dy0 * ax) / det;  // Lerp parameters on B

        var areParamsValid = AreValidSplittingParams(in paramsA, in paramsB);
        
        // Each lane is all ones (-1) only when the edges are non-parallel and both parameters are
        // within range.
        var mask = isDetNonZeroMask & areParamsValid;
        return new SimdIntersectionResult(paramsA, paramsB, mask);
    }

    #endregion
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool AreValidSplittingParams(float p1, float p2) => IsValidSplittingParam(p1) && IsValidSplittingParam(p2);

    // Предвычисленные константы
    private static readonly Vector<float> StartParamMinusEpsilonSimd = new Vector<float>(StartParamMinusEpsilon);
    private static readonly Vector<float> EndParamPlusEpsilonSimd = new Vector<float>(EndParamPlusEpsilon);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Vector<int> AreValidSplittingParams(in Vector<float> p1, in Vector<float> p2) 
        => IsValidSplittingParam(in p1) & IsValidSplittingParam(in p2);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool IsValidSplittingParam(float p) => p >= StartParamMinusEpsilon && p <= EndParamPlusEpsilon;
    
    // Векторная версия
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Vector<int> IsValidSplittingParam(in Vector<float> p) => Vector.GreaterThanOrEqual(p, StartParamMinusEpsilonSimd) & Vector.LessThanOrEqual(p, EndParamPlusEpsilonSimd);
    
}
