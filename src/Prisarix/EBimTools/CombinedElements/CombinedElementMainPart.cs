using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimTools.CombinedElements;

/// <summary>
/// Основная часть объединённого элемента.
/// </summary>
public sealed class CombinedElementMainPart
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="element"> Элемент. </param>
    /// <param name="graphics"> Сборка графических фрагментов элемента. </param>
    /// <param name="transformMatrix"> Матрица трансформации для объединения с другими элементами. </param>
    public CombinedElementMainPart(
        Element element,
        IReadOnlyList<IEBimGraphic> graphics,
        Matrix3d transformMatrix)
    {
        // All three arguments are required; a null fails here rather than later when the part is
        // combined.
        Guard.ThrowIf.Argument.IsNull(element);
        Guard.ThrowIf.Argument.IsNull(graphics);
        // This check does something only if Matrix3d is a reference type; a value-type matrix
        // cannot be null.
        Guard.ThrowIf.Argument.IsNull(transformMatrix);

        Element = element;
        // The list is stored as given, not copied, so later changes by the caller show through
        // this property.
        Graphics = graphics;
        // Kept so the graphics can be placed relative to the other parts when elements are
        // combined.
        TransformMatrix = transformMatrix;
    }

    /// <summary>
    /// Элемент.
    /// </summary>
    public Element Element { get; }

    /// <summary>
    /// Сборка графических фрагментов элемента.
    /// </summary>
    public IReadOnlyList<IEBimGraphic> Graphics { get; }

    /// <summary>
    /// Матрица трансформации для объединения с другими элементами.
    /// </summary>
    public Matrix3d TransformMatrix { get; }
}
