using System;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Определяет методы расширения для удобной работы с
/// базисами проекции и трансформации вершин.
/// </summary>
internal static class Vector3Extensions
{
    /// <summary>
    /// Builds an orthonormal basis whose third axis is the given view direction and whose right and
    /// up axes are chosen arbitrarily around it. The direction must already be unit length. A zero
    /// vector makes the normalisation divide by zero and gives NaN components.
    /// </summary>
    public static ProjectionBasis CompleteToAnyOrthonormalBasis(this in Vector3 viewDirection)
    {
        // Crossing with an axis nearly parallel to the view would give a tiny, unstable vector. So
        // UnitZ replaces UnitY once the view is within |Y| ≥ 0.9 of the vertical.
        var axisToCross = Math.Abs(viewDirection.Y) < .9f ? Vector3.UnitY : Vector3.UnitZ;

        // The cross product's length is the sine of the angle between the helper axis and the
        // view, so it must be normalised. For view (0,0,1) with UnitY, right is (1,0,0).
        var right = Vector3.Normalize(Vector3.Cross(axisToCross, viewDirection));
        // No normalisation is needed: the view and right are perpendicular unit vectors, so their
        // cross is unit length. This operand order makes right × up equal the view. For view
        // (0,0,1), up is (0,1,0).
        var up = Vector3.Cross(viewDirection, right);

        return new(in right, in up, in viewDirection);
    }

    /// <summary>
    /// Вычисляет проекцию трехмерного вектора <paramref name="vector"/>
    /// на двухмерный вектор с координатами в <paramref name="basis"/>.
    /// </summary>
    /// <param name="vector">Проецируемый вектор.</param>
    /// <param name="basis">Двухмерный базис, в проекции на него вычисляются координаты.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Vector2 ProjectOnImagePlane(this in Vector3 vector, in ProjectionBasis basis) =>
        new(Vector3.Dot(vector, basis.Right), Vector3.Dot(vector, basis.Up));

    /// <summary>
    /// Вычисляет разложение трехмерного вектора <paramref name="vector"/>
    /// по базису <paramref name="basis"/>.
    /// </summary>
    /// <param name="vector">Раскладываемый вектор в исходном базисе.</param>
    /// <param name="basis">Результирующий базис, в проекции на который требуется получить координаты <paramref name="vector"/>.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Vector3 TransformToBasis(this in Vector3 vector, in ProjectionBasis basis) =>
        new(Vector3.Dot(vector, basis.Right), Vector3.Dot(vector, basis.Up), Vector3.Dot(vector, basis.ViewDirection));

    /// <summary>
    /// Проверяет, является ли данный вектор единичным.
    /// Незначительные арифметические погрешности учитываются согласно параметру <paramref name="eps"/>
    /// метода.
    /// </summary>
    /// <param name="vector">Проверяемый вектор.</param>
    /// <param name="eps">Максимальное смещение координат, при котором вектор в считается единичным.</param>
    /// <returns>
    /// Возвращает <b>true</b>, если исходный вектор является единичным вектором.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNormalized(this in Vector3 vector, float eps = 1e-5f) =>
        Math.Abs(vector.LengthSquared() - 1) < eps;

    /// <summary>
    /// Проверяет, является ли данный вектор ортогональным вектору <paramref name="other"/>.
    /// Незначительные арифметические погрешности учитываются согласно параметру <paramref name="eps"/>
    /// метода.
    /// </summary>
    /// <param name="vector">Проверяемый вектор.</param>
    /// <param name="other">Другой вектор, ортогональность к которому проверяется.</param>
    /// <param name="eps">Максимальное угловое смещение, при котором данный вектор в считается ортогональным.</param>
    /// <returns>Возвращает <b>true</b>, если данный вектор ортогонален.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsOrthogonalTo(this in Vector3 vector, in Vector3 other, float eps = 1e-5f) =>
        Math.Abs(Vector3.Dot(vector, other)) < eps;

    /// <summary>
    /// Задает возможность деконструкции <see cref="Vector3"/>.
    /// </summary>
    /// <param name="vector">Экземпляр трехмерного вектора.</param>
    /// <param name="x">Значение по оси OX.</param>
    /// <param name="y">Значение по оси OY.</param>
    /// <param name="z">Значение по оси OZ.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Deconstruct(this Vector3 vector, out float x, out float y, out float z)
    {
        x = vector.X;
        y = vector.Y;
        z = vector.Z;
    }
}
